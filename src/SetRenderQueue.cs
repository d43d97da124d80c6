/*
 * On Awake, sets the render queue of each material on this object's Renderer from the serialized
 * array, pairing them by index.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
    [SerializeField] int[] queues_ = new int[1] { 3000 };

    protected void Awake()
    {
        var renderer = GetComponent<Renderer>();
        var mats = renderer.materials;
        // Stops at the shorter of the two; the default single entry 3000 affects only the first
        // material. Renderer.materials gives per-renderer copies, so other objects sharing a
        // material are unchanged.
        for (int i = 0; i < mats.Length && i < queues_.Length; ++i)
        {
            mats[i].renderQueue = queues_[i];
        }
    }

}
