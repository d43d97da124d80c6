/*
 * Shows the ring menu core at a spawn position, hides it and reports whether it is visible. It
 * exposes the maximum radius, scale, camera rotation at spawn, and a haptic pulse duration held as
 * a ushort, so at most 65535.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IRingMenuCoreBehaviour
    {
        void Show(Vector3 spawnPosition);
        
        void Hide();

        bool IsVisible();
        ushort HapticPulseDurationOnSpawn { get; }
                
        Vector3 SpawnPosition { get; set; }
        Quaternion CameraSpawnRotation { get; }
        float MaxRadius { get; }
        float Scale { get; }

    }
}
