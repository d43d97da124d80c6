/*
 * Draws a two-point line from this minimap object to a stored main-space position and toggles a
 * track name label with it. Awake hides both; callers set the target with SetMainSpaceLinePos,
 * then call ShowHighlight, and UpdateHighlightPosition rewrites both line endpoints each time it
 * is called.
 */
using UnityEngine;

namespace TorlaNor
{
    public class MinimapSourceHighlight : MonoBehaviour
    {
        [SerializeField]
        private GameObject trackNameText;
    
        private LineRenderer lineRenderer_;
        private Vector3 mainSpaceSourcePosition_;

        private void Awake()
        {
            lineRenderer_ = GetComponent<LineRenderer>();
            lineRenderer_.enabled = false;
            trackNameText.SetActive(false);
        }

        public void SetMainSpaceLinePos(Vector3 newPosition)
        {
            mainSpaceSourcePosition_ = newPosition;
        }

        public void ShowHighlight()
        {
            trackNameText.SetActive(true);
            lineRenderer_.enabled = true;
        }
    
        public void UpdateHighlightPosition()
        {
            lineRenderer_.SetPosition(0, transform.position);
            lineRenderer_.SetPosition(1, mainSpaceSourcePosition_);
        } 

        public void HideHighlight()
        {
            trackNameText.SetActive(false);
            lineRenderer_.enabled = false;
        }
    }
}
