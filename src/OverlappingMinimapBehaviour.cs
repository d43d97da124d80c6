/*
 * Hides the minimap when enabled and moves it through the children of spawnPositions, one every
 * 0.05 seconds, while each physics step tests its sphere collider against checkForLayer. At the
 * first step with no overlap, the moving stops and the minimap is shown where it stands. If every
 * spawn position overlaps, the minimap stays hidden at the last one while the checks go on.
 */
using System.Collections;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// This class prevents the minimap from overlapping with other push buttons.
    /// </summary>
    public class OverlappingMinimapBehaviour : MonoBehaviour
    {
        [SerializeField] private LayerMask checkForLayer;
        [SerializeField] private MinimapBehaviour minimapBehaviour;
        [SerializeField] private Transform spawnPositions;

        private SphereCollider collider_;
        private Collider[] hitColliders_;
        private bool isFree_;

        private void OnEnable()
        {
            isFree_ = false;
            ShowMinimap(false);
            StartCoroutine(SetNewPosition());
        }

        private void Awake()
        {
            collider_ = GetComponent<SphereCollider>();
        }

        private void FixedUpdate()
        {
            if (isFree_)
                return;

            // The check uses a slightly shrunk radius. For a radius of 0.1 that is 0.1 minus
            // 0.01, which gives 0.09.
            var range = collider_.radius - collider_.radius * 0.1f;
            hitColliders_ = Physics.OverlapSphere(collider_.bounds.center, range, checkForLayer);
            if (hitColliders_.Length != 0)
                return;

            StopAllCoroutines();
            ShowMinimap(true);
            isFree_ = true;
        }

        private void ShowMinimap(bool isVisible)
        {
            // Children tagged outline are never switched, so they keep their state both while
            // searching and after.
            foreach (Transform child in transform)
            {
                if (child.CompareTag("outline"))
                    continue;
                
                child.gameObject.SetActive(isVisible);
            }
        }

        private IEnumerator SetNewPosition()
        {
            foreach (Transform spawnPosition in spawnPositions)
            {
                yield return new WaitForSeconds(0.05f);
                transform.localPosition = spawnPosition.position;
                // Source indicators are drawn from world positions, so they are redrawn after each
                // move.
                minimapBehaviour.UpdateMinimapSourceIndicators();
            }
        }
    }
}
