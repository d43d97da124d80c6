/*
 * Spawns a source prefab at the origin, parents it under sourceParent and returns its
 * MainSpaceSourceBehaviour through the source interface.
 */
using UnityEngine;

namespace TorlaNor
{
    public class MainSpaceSourceListBehaviour : MonoBehaviour, IMainSpaceSourceListBehaviour
    {
        [SerializeField]
        private Transform sourceParent;
        [SerializeField]
        private GameObject sourcePrefab;

        public IMainSpaceSourceBehaviour CreateNewSource()
        {
            GameObject sourceGameobject = Instantiate(sourcePrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            // Passing false keeps the spawned object's local position and rotation relative to
            // sourceParent as they were, at the origin and identity.
            sourceGameobject.transform.SetParent(sourceParent, false);
            // Returns null if the prefab has no MainSpaceSourceBehaviour component.
            return sourceGameobject.GetComponent<MainSpaceSourceBehaviour>();
        }
    }
}
