/*
 * Contract for a path-following agent: it gives its foot position and is told whether its request
 * succeeded.
 */
using UnityEngine;

using SimpleAI.Planning;

namespace SimpleAI.Navigation
{
    public interface IPathAgent
    {
        Vector3 GetPathAgentFootPos();
        void OnPathAgentRequestSucceeded(IPathRequestQuery request);
        void OnPathAgentRequestFailed();
    }
}
