/*
 * Finds the minimap source behaviour for a position and forward direction, without the hit point
 * that the main space raycast returns.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public interface IMinimapSourceOverlapSphere
    {
        IMinimapSourceBehaviour HitSource(Vector3 position, Vector3 forward);       
    }
}
