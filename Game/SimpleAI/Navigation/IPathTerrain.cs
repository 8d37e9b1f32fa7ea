/*
 * Adds world-space mapping to the planning graph: positions to node indices and back, bounds and
 * height checks, and portal end points for smoothing a path.
 */
using UnityEngine;

namespace SimpleAI.Navigation
{
    public interface IPathTerrain : IPlanningWorld
    {
        int GetPathNodeIndex(UnityEngine.Vector3 pos);
        UnityEngine.Vector3 GetPathNodePos(int index);
        /// <summary>
        /// Fills the two out arrays with the left and right end points of portals taken from the
        /// rough path.
        /// </summary>
        void ComputePortalsForPathSmoothing(UnityEngine.Vector3[] roughPath,
            out UnityEngine.Vector3[] aPortalLeftEndPts, out UnityEngine.Vector3[] aPortalRightEndPts);
        bool IsInBounds(UnityEngine.Vector3 position);
        UnityEngine.Vector3 GetValidPathFloorPos(UnityEngine.Vector3 position);
        float GetTerrainHeight(UnityEngine.Vector3 position);
    }
}
