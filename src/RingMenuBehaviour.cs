using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;

namespace TorlaNor
{
	/// <summary>
	/// This class stores all objects that create the position ring menu.
	/// </summary>
	public class RingMenuBehaviour : MonoBehaviour, IRingMenuBehaviour
    {
        [SerializeField] private RingMenuCoreBehaviour ringMenuCoreBehaviour;
        [SerializeField] private RingMenuLayerBehaviour layerBehaviour;

        public IRingMenuLayerBehaviour GetLayer()
        {
            return layerBehaviour;
        }

        public IRingMenuCoreBehaviour GetCore()
        {
            return ringMenuCoreBehaviour;
        }
    }
}
