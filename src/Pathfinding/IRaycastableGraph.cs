using UnityEngine;
using System.Collections.Generic;

namespace Pathfinding {
	/** Graph which supports the Linecast function */
	public interface IRaycastableGraph {
		
		
		/** Returns if the line from start to end intersects any obstacles */
		bool Linecast (Vector3 start, Vector3 end);
		
		/** Returns if the line from start to end intersects any obstacles */
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint);
		
		/** Returns if the line from start to end intersects any obstacles */
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
		
		/** Returns if the line from start to end intersects any obstacles.
		 * \param hint Optional parameter for optimization */
		bool Linecast (Vector3 start, Vector3 end , GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}
}
