using System;
using UnityEngine;

/** Delegate signature for callbacks for a vector field. Better documented in the OnPathDelegate delegate type */
public delegate Vector3[] GetNextTargetDelegate (Pathfinding.Path p, Vector3 currentPosition);

/// <summary>
/// Has the same signature as Pathfinding.GraphNodeDelegate but is a distinct type, so one converts
/// to the other only by wrapping.
/// </summary>
public delegate void NodeDelegate (Pathfinding.GraphNode node);

public delegate void OnGraphDelegate (Pathfinding.NavGraph graph);

/// <summary>
/// Receives the path once it is done.
/// </summary>
public delegate void OnPathDelegate (Pathfinding.Path p);

public delegate void OnScanDelegate (AstarPath script);

public delegate void OnScanStatus (Pathfinding.Progress progress);
