/*
 * Unity asset holding one shared int, creatable from the SharedValue asset menu.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    [CreateAssetMenu(fileName = "SharedInt", menuName = "SharedValue/SharedInt")]
    public class SharedInt : SharedValue<int>
    {
    }
}
