/*
 * Unity asset holding a shared Vector3 position, creatable from the SharedValue menu.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    [CreateAssetMenu(fileName = "SharedPosition", menuName = "SharedValue/SharedPosition")]
    public class SharedPosition : SharedValue<Vector3>
    {
    }
}
