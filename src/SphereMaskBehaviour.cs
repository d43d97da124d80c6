using UnityEngine;

/// <summary>
/// Component for sets the target mask for translucent shader
/// </summary>
public class SphereMaskBehaviour : MonoBehaviour
{
    [SerializeField] private float radius = 0.31f;
    
    /// <inheritdoc/>
    /// SetGlobalVector, transform.position: Set the target origin of the sphere in the world space
    /// SetGlobalFloat: Set the radius of the sphere
    void Update()
    {
        // Global shader values, so every material reading these names uses the latest mask from
        // this frame; more than one of these components in a scene would overwrite each other.
        Shader.SetGlobalVector("_GLOBALMaskPosition", transform.position);
        Shader.SetGlobalFloat("_GLOBALMaskRadius", radius);
    }
}
