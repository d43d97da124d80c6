/*
 * Holds the layer mask, set in the inspector, that LaserPointerBehaviour's raycast reads through
 * RaycastLayerMask.
 */
using UnityEngine;
using UnityEngine.Events;


namespace TorlaNor {
  public class LayerMaskBehaviour : MonoBehaviour, ILayerMask {

    [Header("Laser Pointer Layer Mask")]
    [SerializeField] LayerMask rayCastLayerMask;
    public LayerMask RaycastLayerMask { get { return rayCastLayerMask; } }
  }
}
