/*
 * Contract for an object that gives a world position to navigate toward.
 */
using UnityEngine;

using SimpleAI.Planning;

namespace SimpleAI.Navigation
{
    public interface INavTarget
    {
        Vector3 GetNavTargetPosition();
    }
}
