/*
 * Reports the selected Platform through a read-only property.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IPlatformSelector
    {
        Platform SelectedPlatform { get; }

    }
}
