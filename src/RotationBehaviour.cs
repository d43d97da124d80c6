using UnityEngine;


namespace TorlaNor
{
    public class RotationBehaviour : MonoBehaviour
    {
        [SerializeField]
        [Range(0.1f, 100)]
        private float speed = 6f;

        /// <summary>
        /// newPosition is unused. The object turns about the vertical axis toward the world origin.
        /// </summary>
        public void UpdatePosition(Vector3 newPosition)
        {
            var rotationTo = Vector3.zero - transform.position;
            rotationTo.y = 0;

            // The direction is reversed, otherwise the object would be facing the opposite way.

            var rot = Quaternion.LookRotation(-rotationTo);

            // Using the frame time times speed as the Slerp factor gives an eased turn. At speed 6
            // and 60 fps the factor is 0.1, so each frame covers 10% of the remaining angle.
            transform.rotation = Quaternion.Slerp(
                transform.rotation,
                rot,
                Time.deltaTime * speed
            );
        }
    }
}
