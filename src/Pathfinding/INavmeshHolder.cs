/*
 * Gives graph nodes vertex lookup by index and tile coordinates by tile index.
 */
using Pathfinding;
using UnityEngine;

namespace Pathfinding {
	/** Implemented by graph generators */
	public interface INavmeshHolder {
		Int3 GetVertex (int i);
		int GetVertexArrayIndex (int index);
		void GetTileCoordinates (int tileIndex, out int x, out int z);
	}
}
