/*
 * Slides a warning up from below over one second when enabled, holds it for five seconds, slides
 * it back down over one second and then deactivates it. Enabling it again replays the whole
 * sequence.
 */
using System.Collections;
using UnityEngine;

namespace TorlaNor
{
    public class ProjectNotFoundWarningBehaviour : MonoBehaviour
    {
        private RectTransform rectTransform_;
        private Vector2 invisiblePos_;
        private Vector2 visiblePos_;
        
        private const float TIME_OF_TRAVEL = 1f;
        private float normalizedTime_;
        private float currentTime_;
        
        private void OnEnable()
        {
            rectTransform_ = GetComponent<RectTransform>();
            
            // The two anchored positions share x and differ only in height.
            visiblePos_ = new Vector2(-148.21f, 17.1f);
            invisiblePos_ = new Vector2(-148.21f, -20f);
            
            currentTime_ = 0f;
            StartCoroutine(ShowWarning());
        }

        private IEnumerator ShowWarning()
        {
            while (currentTime_ <= TIME_OF_TRAVEL)
            {
                currentTime_ += Time.deltaTime;
                normalizedTime_ = currentTime_ / TIME_OF_TRAVEL;

                // Vector2.Lerp clamps its factor to 1, so a last frame that carries the time past
                // 1, such as 1.02, ends exactly at the visible position.
                rectTransform_.anchoredPosition = Vector2.Lerp(invisiblePos_, visiblePos_, normalizedTime_);
                yield return null;
            }

            StartCoroutine(HideWarning());
        }
        
        private IEnumerator HideWarning()
        {
            yield return new WaitForSeconds(5);
            
            // The timer is shared with ShowWarning, so it is reset before the slide back.
            currentTime_ = 0f;
            while (currentTime_ <= TIME_OF_TRAVEL)
            {
                currentTime_ += Time.deltaTime;
                normalizedTime_ = currentTime_ / TIME_OF_TRAVEL;

                rectTransform_.anchoredPosition = Vector2.Lerp(visiblePos_, invisiblePos_, normalizedTime_);
                yield return null;
            }

            gameObject.SetActive(false);
        }
    }
}
