using UnityEngine;

/** State of a path.
 * \ingroup relevant
 */
public enum PathState {
	/// <summary>
	/// Members follow the order in which a path moves through the queues.
	/// </summary>
	Created,
	PathQueue,
	Processing,
	ReturnQueue,
	Returned
}
