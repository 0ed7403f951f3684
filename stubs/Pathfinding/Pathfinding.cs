// Stand-in for the A* Pathfinding Project, outside code that no registry serves: the types that
// the pathfinding declarations in src name, empty, since nothing calls a member of them.
using UnityEngine;

namespace Pathfinding
{
    public class Path { }
    public class GraphNode { }
    public class NavGraph { }
    public class Progress { }
    public class Int3 { }
    public class GraphHitInfo { }
    public class GraphUpdateObject { }
}

public class AstarPath : MonoBehaviour { }
