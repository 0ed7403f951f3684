using UnityEngine;

/** Heuristic to use.
 * Heuristics are used to direct the search path to the target faster
 */
public enum Heuristic {
	Manhattan, 	/**< Manhattan distance from a to b */
	DiagonalManhattan,	/**< Length of shortest path to target point in grid space (assuming diagonal movement) */
	Euclidean,	/**< Euclidean distance from a to b */
	/// <summary>
	/// Only this member ignores distance to the target, so the search widens evenly in all
	/// directions.
	/// </summary>
	None,		/**< No heuristic is used. This is equivalent to Dijkstra's Algorithm */
}

/** Type of connection between two nodes. Editor only */
public enum ConnectionType {
	Connection,
	ModifyNode
}

/** What data to draw the graph debugging with */
public enum GraphDebugMode {
	Areas,
	G,
	H,
	F,
	Penalty,
	Connections,
	Tags
}

/** How a graph update may be threaded */
public enum GraphUpdateThreading {
	UnityThread,
	SeparateThread,
	SeparateAndUnityInit
}

/** State of a path request after calculation */
public enum PathCompleteState {
	NotCalculated,
	Error,
	Complete,
	Partial
}

/** How much path information to log */
public enum PathLog {
	None,
	Normal,
	Heavy,
	InGame,
	OnlyErrors
}

/** Number of threads to use for pathfinding */
public enum ThreadCount {
	/// <summary>
	/// Negative members pick the count automatically. Every non-negative member equals the number
	/// in its name.
	/// </summary>
	AutomaticLowLoad = -1,
	AutomaticHighLoad = -2,
	None = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
	Seven = 7,
	Eight = 8
}

namespace Pathfinding {
	/** Number of neighbours for a single grid node.
	 *  Sorted (Von Neumann = Four, Moore = Eight, Hexagonal = Six)
	 */
	public enum NumNeighbours { Four, /**< Four-connectivity */ Eight, /**< Eight-connectivity */ Six /**< Six-connectivity (hexagonal) */}
	
	/** Determines how collision size is specified.
	 * Sphere collider uses the 'thickRaycastRadius' of the grid graph while the capsule collider uses the 'collisionTestRadius' and 'collisionTestHeight'
	 */
	public enum ColliderType { Sphere, Capsule, Ray }
	
	/** Determines how heuristic optimization will be performed */
	public enum HeuristicOptimizationMode { None, Random, RandomSpreadOut, Custom }
	
	/** Direction of a ray.
		\see ColliderType
	*/
	public enum RayDirection { Up, Down, Both }
}
