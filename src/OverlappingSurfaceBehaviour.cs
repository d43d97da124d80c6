using System.Collections;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// This class prevents the surface from overlapping with other push buttons.
    /// </summary>
    public class OverlappingSurfaceBehaviour : MonoBehaviour
    {
        [SerializeField] private LayerMask checkForLayer;
        [SerializeField] private Transform surface;
        [SerializeField] private Transform spawnPositions;
        [SerializeField] private CameraProviderScriptableObject cameraProviderScriptableObject;

        private Coroutine newPositionCoroutine_;
        private Collider[] hitColliders_;
        private BoxCollider collider_;
        private bool isFree_;

        private void OnEnable()
        {
            // A single-slot buffer is enough, because only zero versus nonzero hits matters.
            hitColliders_ = new Collider[1];
            isFree_ = false;
            ShowSurface(false);
            newPositionCoroutine_ = StartCoroutine(SetNewPosition());
        }

        private void Awake()
        {
            collider_ = GetComponent<BoxCollider>();
        }
        
        private void FixedUpdate()
        {
            if (isFree_)
                return;

            var bounds = collider_.bounds;
            // The box is shrunk by 12 percent, so touching edges do not count as overlap.
            var halfExtents = bounds.size / 2 - bounds.size / 2 * 0.12f;
            var colliderCount = Physics.OverlapBoxNonAlloc(bounds.center, halfExtents, hitColliders_, transform.rotation, checkForLayer);
            
            if (colliderCount == 0)
            {
                StopCoroutine(newPositionCoroutine_);
                ShowSurface(true);
                isFree_ = true;
            }
            else
            {
                // A new rotation coroutine starts on every physics step that finds an overlap, so
                // several can run at once.
                StartCoroutine(RotateTowardsCamera());
            }
        }
        
        /// <summary>
        /// When hidden, outline children are hidden too. When shown, outline children are left as
        /// they were, so they stay hidden.
        /// </summary>
        private void ShowSurface(bool isVisible)
        {
            foreach (Transform child in transform)
            {
                if (isVisible && child.CompareTag("outline"))
                    continue;
                
                child.gameObject.SetActive(isVisible);
            }
        }

        /// <summary>
        /// This coroutine rotates the surface towards the camera.
        /// </summary>
        private IEnumerator RotateTowardsCamera()
        {
            var curTime = 0f;
            while (curTime < 0.3f)
            {
                // This faces away from the camera: the look direction is the surface position
                // minus the camera position.
                surface.rotation = Quaternion.LookRotation(surface.position - cameraProviderScriptableObject.VrCamera.transform.position);
                curTime += Time.smoothDeltaTime;
                yield return null;
            }
        }
        
        /// <summary>
        /// This coroutine is moving the (unused) surface inbetween the different spawnpositions as to showcase what space is free
        /// on the surface for it to fit in.
        /// </summary>
        private IEnumerator SetNewPosition()
        {
            foreach (Transform spawnPosition in spawnPositions)
            {
                yield return new WaitForSeconds(0.05f);
                surface.localPosition = spawnPosition.position;
            }
        }
    }
}
