/*
 * The graph a planner searches: its node count, neighbors written into a caller's array, heuristic
 * and step costs, and blocked nodes.
 */
using UnityEngine;

namespace SimpleAI.Navigation
{
    public interface IPlanningWorld
    {
        int GetNeighbors(int index, ref int[] neighbors);
        int GetNumNodes();

        float GetHCost(int startNodeIndex, int destNodeIndex);
        float GetGCost(int startNodeIndex, int destNodeIndex);

        bool IsNodeBlocked(int index);
    }
}
