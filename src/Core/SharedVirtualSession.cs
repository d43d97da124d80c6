/*
 * Unity asset holding a shared IVirtualSession, creatable from the SharedValue asset menu.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    [CreateAssetMenu(fileName = "SharedVirtualSession", menuName = "SharedValue/SharedVirtualSession")]
    public class SharedVirtualSession : SharedValue<IVirtualSession>
    {
    }
}
