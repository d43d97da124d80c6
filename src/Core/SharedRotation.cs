/*
 * Unity asset holding a shared Quaternion rotation, creatable from the SharedValue menu.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    [CreateAssetMenu(fileName = "SharedRotation", menuName = "SharedValue/SharedRotation")]
    public class SharedRotation : SharedValue<Quaternion>
    {
    }
}
