/*
 * Each physics step, keeps a surface facing front through SurfacePositionInteraction, using the
 * given RotationBehaviour and speed. Moves start with UpdatePosition and end with
 * UpdatePositionStop, which re-enables child colliders before stopping, and SetCollidersInChildren
 * toggles those colliders directly. Unlike LookAtPlayerPositionBehaviour, it makes no pivot
 * adjustment.
 */
using UnityEngine;

namespace TorlaNor {
  public class LookFrontPositionBehaviour : MonoBehaviour, IPositionController {
    [SerializeField]
    RotationBehaviour rotationBehaviour;
    [SerializeField, Range(0.1f, 100)]
    float speed = 6.0f;
    [SerializeField]
    Transform parent;

    Rigidbody rigidbody_;
    ISurfacePositionInteraction surfacePositionInteraction_;

    void Awake() {
      rigidbody_ = GetComponent<Rigidbody>();
      surfacePositionInteraction_ = new SurfacePositionInteraction(rigidbody_, parent);
    }
    void FixedUpdate() {
      surfacePositionInteraction_.SetPositionLookFront(speed,transform, rotationBehaviour);
    }
    public void SetCollidersInChildren(bool active) {
      surfacePositionInteraction_.SetChildColliderActive(active);
    }
    public void UpdatePosition(Vector3 newPosition) {
      surfacePositionInteraction_.StartMoving(newPosition);
    }
    public void UpdatePositionStop() {
      surfacePositionInteraction_.SetChildColliderActive(true);
      surfacePositionInteraction_.StopMoving();
    }
  }
}
