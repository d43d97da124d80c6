/*
 * Creates source markers for the equirectangular view. Each prefab instance is parented under the
 * sources container and given this object's Canvas through its EquirectangularInteractionBehaviour
 * before its EquirectangularSourceBehaviour is returned.
 */
using UnityEngine;

namespace TorlaNor
{
    public class EquirectangularViewBehaviour : MonoBehaviour, IEquirectangularViewBehaviour
    {
        [SerializeField]
        private GameObject equirectangularSourcePrefab = null;
        [SerializeField]
        private Transform equirectangularSourcesParent = null;

        public IEquirectangularSourceBehaviour CreateNewEquirectangularSource()
        {
            var source = Instantiate(equirectangularSourcePrefab, new Vector3(0, 0, 0), Quaternion.identity);
            // worldPositionStays false keeps the prefab's local layout relative to the new parent.
            source.transform.SetParent(equirectangularSourcesParent, false);

            IEquirectangularSourceBehaviour equirectangularSource = source.GetComponent<EquirectangularSourceBehaviour>();
            source.GetComponent<EquirectangularInteractionBehaviour>().Canvas = GetComponent<Canvas>();

            return equirectangularSource;
        }
    }
}
