/*
 * Draws a two-point line between two serialized transforms, using a LineRenderer on the same
 * GameObject, and redraws it only when either transform reports a change.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    public class LineBetweenTransformsBehaviour : MonoBehaviour
    {
        [SerializeField]
        private Transform transformA;

        [SerializeField]
        private Transform transformB;

        private LineRenderer lineRenderer_;

        void Start()
        {
            lineRenderer_ = GetComponent<LineRenderer>();

            // Local space is used because the points written are the transforms' local positions.
            lineRenderer_.useWorldSpace = false;
            lineRenderer_.SetPositions(new Vector3[2]);

            UpdatePosition();
        }

        void Update()
        {
            // Unity does not reset hasChanged by itself and this code does not clear it, so once
            // it is set it keeps triggering updates until other code resets it.
            if (!transformA.hasChanged && !transformB.hasChanged)
            {
                return;
            }

            UpdatePosition();
        }

        private void UpdatePosition()
        {
            lineRenderer_.SetPosition(0, transformA.localPosition);
            lineRenderer_.SetPosition(1, transformB.localPosition);
        }
    }
}
