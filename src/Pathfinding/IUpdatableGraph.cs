using UnityEngine;
using Pathfinding;

namespace Pathfinding {
	/** Graph which can be updated through GraphUpdateObjects.
	 * Implementations declare which synchronization they allow through CanUpdateAsync.
	 *
	 * \see \ref updatingthegraphs
	 *
	 * \astarpro
	 */
	public interface IUpdatableGraph {
		
		/** Called when it is time to update nodes.
		 * Make sure that everything this function does is thread safe.
		 */
		void UpdateArea (GraphUpdateObject o);
		
		/** Called first to get a chance to initialize and to set everything up to be thread safe.
		 */
		void UpdateAreaInit (GraphUpdateObject o);
		
		/** Returns if this object can be updated with specified synchronization method.
		 * This method should not do any actual updating, it should only check if the graph
		 * can be updated using the specified synchronization method.
		 */
		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
		
	}
}
