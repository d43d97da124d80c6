/*
 * Unity asset holding a shared NetworkConfig, creatable from the SharedValue menu.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    [CreateAssetMenu(fileName = "SharedNetworkConfig", menuName = "SharedValue/SharedNetworkConfig")]
    public class SharedNetworkConfig : SharedValue<NetworkConfig>
    {
    }
}
