/*
 * Each physics step, moves and turns a surface toward the VR camera through
 * SurfacePositionInteraction. For Meterbridge and SourceList surfaces it also shifts the
 * RectTransform pivot whenever the parent's child count changes. Dragging starts with
 * UpdatePosition and ends with UpdatePositionStop, which re-enables child colliders first.
 */
using UnityEngine;

namespace TorlaNor {
  public class LookAtPlayerPositionBehaviour : MonoBehaviour, IPositionController {

    [SerializeField]
    Surface surface;
    [SerializeField]
    CameraProviderScriptableObject cameraProviderScriptableObject;
    [SerializeField, Range(0.1f, 100)]
    float speed = 6.0f;
    [SerializeField]
    Transform parent;

    ISurfacePositionInteraction surfacePositionInteraction_;
    RectTransform rectTransform_;
    Rigidbody rigidBody_;
    int lastChildCount_;
    const float METERBRIDGE_CHILD_SIZE_X = 0.0195f;
    const float SOURCELIST_CHILD_SIZE_Y = 0.012f;

    void Awake() {
      rigidBody_ = GetComponent<Rigidbody>();
      surfacePositionInteraction_ = new SurfacePositionInteraction(rigidBody_,parent);
      rectTransform_ = GetComponent<RectTransform>();
    }
    void FixedUpdate() {
      surfacePositionInteraction_.SetPositionLookAtPlayer(speed, transform, cameraProviderScriptableObject.VrCamera.transform);
      if (surface != Surface.Meterbridge && surface != Surface.SourceList) return;
      // lastChildCount_ starts at 0, so the first step recenters as soon as the parent has
      // children.
      if (parent.childCount != lastChildCount_) {
        RecenterPivot();
      }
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

    void RecenterPivot() {
      var newPivot = rectTransform_.pivot;
      if (surface == Surface.Meterbridge) {
        // The Meterbridge pivot x grows by 0.0195 per child after the first, so 5 children give
        // 0.078; the SourceList y is centered for three children, so 5 give 0.524 and 1 gives
        // 0.476.
        newPivot.x = (parent.childCount - 1) * METERBRIDGE_CHILD_SIZE_X;
      }
      else {
        newPivot.y = 0.5f + (parent.childCount - 3) * SOURCELIST_CHILD_SIZE_Y;
      }
      rectTransform_.pivot = newPivot;
      lastChildCount_ = parent.childCount;
    }
  }
}
