/*
 * Contract for anything that reports the ground height at a world position.
 */
using UnityEngine;

namespace SimpleAI.Navigation
{
    public interface IHeightmap
    {
        float SampleHeight(UnityEngine.Vector3 position);
    }
}
