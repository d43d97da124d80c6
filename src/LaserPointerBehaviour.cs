/*
 * Draws a device's pointer ray on each UpdateLaserPointer call. It tints the ray by intensity and
 * sizes the cursor by its distance from the device model. It then raycasts and stretches the ray
 * and its end caps to the hit distance, or to 30 on a miss. The cursor is moved to the end
 * transform before the new length is applied.
 */
using UnityEngine;


namespace TorlaNor {
  public class LaserPointerBehaviour : MonoBehaviour {

    static readonly int _emissionColor = Shader.PropertyToID("_EmissionColor");
    const float MIN_RAY_LENGTH = 0.5f;
    const float MAX_RAY_LENGTH = 30f;
    const float MIN_CURSOR_SIZE = 0.02f;
    const float MAX_CURSOR_SIZE = 0.2f;
    const float MIN_LASERPOINTER_ALPHA = 0.1f;
    const float LASERPOINTER_RADIUS = 0.003f;
    const float DEFAULT_END_START_LENGTH = 0.115f;
    [SerializeField]
    LayerMaskBehaviour layerMask;
    [SerializeField]
    GameObject deviceModel;
    [SerializeField]
    Transform laserPointerStartTransform;
    [SerializeField]
    Transform laserPointerEndTransform;
    [SerializeField]
    Transform cursorTransform;
    [SerializeField]
    GameObject laserPointer;
    Material laserPointerMaterial_;
    Color rayStartColor_;


    void Awake() {
      laserPointerMaterial_ = laserPointer.GetComponent<Renderer>().material;
      rayStartColor_ = laserPointerStartTransform.GetComponent<Renderer>().material.color;
    }


    public void UpdateLaserPointer(Vector3 position, Vector3 forward, float intensity) {
      SetLaserPointerColor(intensity);
      SetCursorSize();
      // The raycast has no distance limit, but lengths are clamped to 30 when set, and on a miss
      // the cursor keeps its last rotation.
      if (Physics.Raycast(position, forward, out var hit, Mathf.Infinity, layerMask.RaycastLayerMask)) {
        cursorTransform.rotation = Quaternion.FromToRotation(-Vector3.forward, hit.normal);
        SetLaserPointerLength(hit.distance);
      }
      else {
        SetLaserPointerLength(MAX_RAY_LENGTH);
      }
    }


    void SetLaserPointerColor(float alphaIntensity) {
      // Zero or negative intensity leaves the previous color and emission as they were.
      if (alphaIntensity <= 0) return;
      var startColor = rayStartColor_;
      // Alpha is offset by 0.1, so intensity 0.5 gives alpha 0.6, while emission is clamped to 1,
      // so intensity 1.5 gives alpha 1.6 but emission white at 1.
      startColor.a = alphaIntensity + MIN_LASERPOINTER_ALPHA;
      laserPointerMaterial_.color = startColor;
      laserPointerMaterial_.EnableKeyword("_EMISSION");
      laserPointerMaterial_.SetColor(_emissionColor, Color.white * Mathf.Clamp(alphaIntensity, 0, 1));
    }


    void SetCursorSize() {
      cursorTransform.position = laserPointerEndTransform.position;
      var distance = Vector3.Distance(deviceModel.transform.position, cursorTransform.position);
      // Mathf.Lerp clamps its factor, so 15 units away gives 0.02 + 0.18 × 0.5 = 0.11 and anything
      // past 30 stays at 0.2.
      var newSize = Mathf.Lerp(MIN_CURSOR_SIZE, MAX_CURSOR_SIZE, distance / MAX_RAY_LENGTH);
      cursorTransform.localScale = new Vector3(newSize, newSize, newSize);
    }


    void SetLaserPointerLength(float hitDistance) {
      // The y scale is half the clamped length and also becomes the z offset, so a hit at 10 gives
      // scale 5 at offset 5, while 50 clamps to 30 and gives 15.
      laserPointer.transform.localScale = new Vector3(LASERPOINTER_RADIUS, Mathf.Clamp(hitDistance, 0, MAX_RAY_LENGTH) / 2, LASERPOINTER_RADIUS);
      laserPointer.transform.localPosition = new Vector3(0, 0, laserPointer.transform.localScale.y);
      laserPointerEndTransform.localPosition = new Vector3(0, 0, Mathf.Clamp(hitDistance, 0, MAX_RAY_LENGTH));
      // Close hits shrink the caps to a quarter of the distance, so 0.2 gives 0.05; from 0.5 on,
      // the caps use the fixed 0.115.
      if(hitDistance < MIN_RAY_LENGTH) {
        SetRayStartEndTransform(hitDistance / 4);
      }
      else {
        SetRayStartEndTransform(DEFAULT_END_START_LENGTH);
      }
    }


    void SetRayStartEndTransform(float sizeY) {
      var localScale = laserPointerEndTransform.localScale;
      localScale.y = sizeY;
      laserPointerEndTransform.localScale = localScale;
      laserPointerStartTransform.localScale = localScale;
      var localPosition = laserPointerStartTransform.localPosition;
      localPosition.z = localScale.y;
      laserPointerStartTransform.localPosition = localPosition;
    }

  }
}
