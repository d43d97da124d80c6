/*
 * Unity asset holding one shared float, creatable from the SharedValue asset menu.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    [CreateAssetMenu(fileName = "SharedFloat", menuName = "SharedValue/SharedFloat")]
    public class SharedFloat : SharedValue<float>
    {
    }
}
