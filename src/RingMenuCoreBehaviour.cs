/*
 * Positions, turns and animates the ring menu's visual layer in front of the headset camera. Show
 * records the camera rotation and the spawn point used by the cursor math, places the menu, faces
 * it toward the camera and grows the layer. Hide shrinks the layer from its current scale and then
 * deactivates it. Each call stops any running animation first, so a Hide during a Show continues
 * from the current size.
 */
using System.Collections;
using UnityEngine;

namespace TorlaNor {
    public class RingMenuCoreBehaviour : MonoBehaviour, IRingMenuCoreBehaviour {
        [SerializeField] private GameObject otherRingMenuLayer;
        [SerializeField] private Transform layerTransform;
        /// <summary>
        /// RingMenu divides this by Scale to get the cap on cursor distance.
        /// </summary>
        [SerializeField] private float maxRadius = 0.072f;
        /// <summary>
        /// Animation progress per second. At 8, one animation lasts about an eighth of a second.
        /// </summary>
        [SerializeField] private float fadeSpeed = 8f;
        [SerializeField] private float spawnStartScale = 1f;
        [SerializeField] private float spawnTargetScale;
        [SerializeField] private Vector3 menuOffsetFromCamera;
        [SerializeField] [Tooltip("in milliseconds")] private ushort hapticPulseDurationOnSpawn = 2500;
        [SerializeField] private CameraProviderScriptableObject cameraProviderScriptableObject;
        
        private Transform hmdCamera_;
        
        public Quaternion CameraSpawnRotation { get; private set; }
        public Vector3 SpawnPosition { get; set; }

        public ushort HapticPulseDurationOnSpawn => hapticPulseDurationOnSpawn;

        private void Awake() {
            hmdCamera_ = cameraProviderScriptableObject.VrCamera.transform;
            // Hide does nothing if the layer is already inactive. An active layer starts shrinking
            // at startup.
            Hide();
        }
        
        public void Show(Vector3 spawnPosition) {
            StopAllCoroutines();
            // Grows the layer from spawnTargetScale to spawnStartScale, each applied as a uniform
            // scale.
            StartCoroutine(ScaleOverTime(fadeSpeed, Vector3.one * spawnTargetScale, Vector3.one * spawnStartScale ));
            CameraSpawnRotation = hmdCamera_.rotation;

            // When the other ring menu layer is showing, this menu is placed beside it, offset
            // along that layer's right by menuOffsetFromCamera.x and 0.05 back along its forward.
            // Otherwise it sits menuOffsetFromCamera.z ahead of the camera.
            if ( otherRingMenuLayer.activeSelf ) {
                transform.position = otherRingMenuLayer.transform.parent.position +
                    otherRingMenuLayer.transform.right * menuOffsetFromCamera.x +
                    otherRingMenuLayer.transform.forward * -0.05f;
            } else {
                transform.position = hmdCamera_.position + hmdCamera_.rotation * new Vector3( 0, 0, menuOffsetFromCamera.z );
            }

            transform.LookAt( hmdCamera_.position );
            SpawnPosition = spawnPosition;
        }
        public void Hide() {
            if(IsVisible() == false) {
                return;
            }

            var scaleTarget = Vector3.zero;
            var scaleStart = layerTransform.localScale;
            StopAllCoroutines();
            StartCoroutine(ScaleOverTime(fadeSpeed, scaleStart, scaleTarget, true));
        }
        public bool IsVisible() => layerTransform.gameObject.activeInHierarchy;

        public float MaxRadius => maxRadius;
        public float Scale => transform.localScale.x;

        private IEnumerator ScaleOverTime (float timeScale, Vector3 scaleStart, Vector3 scaleTarget, bool deactivateOnFinish = false ) {

            SetLayersVisibility ( true );
            
            float currentTime = 0.0f;
            while (currentTime <= 1.0f) {
                currentTime += Time.deltaTime * timeScale;

                // Slerp clamps its parameter, so the final pass past 1 already reaches the target.
                // The set after the loop still makes the end scale exact.
                SetLocalScale(Vector3.Slerp(scaleStart, scaleTarget, currentTime));
                yield return null;
            }

            SetLocalScale ( scaleTarget );
            
            // Only Hide passes true, so the layer is deactivated once it reaches zero scale.
            if ( deactivateOnFinish ) {
                SetLayersVisibility ( false );
            }
        }

        private void SetLocalScale ( Vector3 localScale ) {
            layerTransform.localScale = localScale;
        }
        
        private void SetLayersVisibility ( bool shouldBeActive ) {
            layerTransform.gameObject.SetActive( shouldBeActive );
        }
    }
}
