/*
 * Declares interfaces for visiting navmesh nodes and for pool-entry notification.
 */
using UnityEngine;

namespace Pathfinding {
	public interface INavmesh {
		
		void GetNodes (GraphNodeDelegateCancelable del);
	}
}

namespace Pathfinding.Util {
	public interface IAstarPooledObject {
		void OnEnterPool ();
	}
}
