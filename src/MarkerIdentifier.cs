/*
 * Attaches a public integer marker number to a GameObject, settable from the inspector or from
 * code.
 */
using UnityEngine;

namespace TorlaNor
{
    public class MarkerIdentifier : MonoBehaviour
    {
        public int markerNumber;
    }
}
