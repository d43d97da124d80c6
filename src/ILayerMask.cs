/*
 * Supplies the Unity LayerMask, a bitmask of layers, named for use in raycasts and taken as such
 * by IRaycastHitChecker.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface ILayerMask
    {
        LayerMask RaycastLayerMask { get; }

    }
}
