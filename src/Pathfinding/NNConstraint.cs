using UnityEngine;
using Pathfinding;

namespace Pathfinding {
	/// <summary>
	/// Returns void, so it cannot stop a walk; use GraphNodeDelegateCancelable for that.
	/// </summary>
	public delegate void GraphNodeDelegate ( GraphNode node );

	/** Use this delegate type when the constraint function only requires a node */
	public delegate bool GraphNodeDelegateCancelable ( GraphNode node );
}
