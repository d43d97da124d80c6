/*
 * Unity asset holding one shared bool, creatable from the SharedValue asset menu.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    [CreateAssetMenu(fileName = "SharedBool", menuName = "SharedValue/SharedBool")]
    public class SharedBool : SharedValue<bool>
    {
    }
}
