using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Component for the TextLineRenderer
    /// </summary>
    public class TextLineRenderer : MonoBehaviour
    {
        [SerializeField]
        private Transform _pointA;
        [SerializeField]
        private Transform _pointB;

        [SerializeField]
        private bool isMinimapSource = false;

        private TextMesh trackName_;

        private LineRenderer lineRenderer_;

        private Vector3[] positions_;

        /// <summary>
        /// Initial setup of the LineRenderer
        /// </summary>
        /// <seealso cref="TextLineRenderer"/>
        /// GetComponent: In order to get line renderer and text mesh components
        /// positionCount: Set to three for minimap clipping shader for bold line rendering
        /// SetParent: Needed to prevent from parenting the shader effect
        /// SetPositions: LineRenderer positions are set
        private void Start()
        {
            lineRenderer_ = GetComponent<LineRenderer>();
            trackName_ = GetComponent<TextMesh>();
            if (isMinimapSource)
            {
                positions_ = new Vector3[3];
                lineRenderer_.positionCount = 3;
                // Unparented so the label no longer follows the parent's transform; its position
                // is set by hand each frame instead.
                transform.SetParent(null); // prevent setting parent
                if (_pointA != null && _pointB != null)
                {
                    positions_[0] = _pointA.position;
                    // The middle point sits left of point B by the text length over 250; e.g. a 10
                    // character name gives 0.04 units each side.
                    positions_[1] = _pointB.position - transform.right * trackName_.text.Length / 250.0f;
                    positions_[2] = _pointB.position + transform.right * trackName_.text.Length / 250.0f;
                    lineRenderer_.SetPositions(positions_);
                }
            }
            else
            {   
                positions_ = new Vector3[2];
                if (_pointA != null && _pointB != null)
                {
                    positions_[0] = _pointA.position;
                    // The end point is pushed slightly forward along the object's forward
                    // direction.
                    positions_[1] = _pointB.position + transform.forward * 0.002f;
                    lineRenderer_.SetPositions(positions_);
                }
            }
        }
        
        /// <seealso cref="SetLineRendererPositions"/>
        private void LateUpdate()
        {
            SetLineRendererPositions();
        }

        /// <summary>
        /// Sets the LineRenderer positions based on the inspector selected transforms 
        /// </summary>
        private void SetLineRendererPositions()
        {
            if (isMinimapSource)
            {
                if (_pointA != null && _pointB != null)
                {
                    positions_[0] = _pointA.position;                                                                      // start of line point
                    positions_[1] = _pointB.position - transform.right * trackName_.text.Length / 250.0f;                  // ending of the bold line
                    positions_[2] = _pointB.position + transform.right * trackName_.text.Length / 250.0f;                  // ending of the clipped bold line
                    lineRenderer_.SetPositions(positions_);
                    // Only with both points, as it reads point A.
                    SetLookTransform();
                }
            }
            else
            {
                if (_pointA != null && _pointB != null)
                {
                    positions_[0] = _pointA.position;
                    positions_[1] = _pointB.position + transform.forward * 0.002f;
                    lineRenderer_.SetPositions(positions_);
                }
            }
        }

        /// <summary>
        /// Change the LookTransform according to the Active Camera
        /// </summary>
        /// LookAt: Updates current transform to look at the active camera
        /// transforms: The transform in the Z axis adjusted to look at the active camera properly.        
        private void SetLookTransform()
        {
            // Turns the label to face away from the main camera, skipped when no camera is tagged
            // main.
            if(Camera.main!=null)transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position);
            // Keeps the label 0.03 units above point A along its new up axis.
            transform.position = _pointA.position + transform.up * 0.03f;
        }
    }   
}
