/*
 * Read-only view of a path request: its start and goal, its agent, its completion state and its
 * result.
 */
using System.Collections.Generic;
using UnityEngine;

using SimpleAI.Planning;

namespace SimpleAI.Navigation
{
    public interface IPathRequestQuery
    {
        LinkedList<Node> GetSolutionPath();
        /// <summary>
        /// Overload that uses the given terrain to turn the solution into world positions.
        /// </summary>
        Vector3[] GetSolutionPath(IPathTerrain world);

        Vector3 GetStartPos();
        Vector3 GetGoalPos();

        IPathAgent GetPathAgent();

        bool HasCompleted();
        bool HasSuccessfullyCompleted();
        bool HasFailed();
    }
}
