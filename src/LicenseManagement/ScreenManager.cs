/*
 * Switches the game to a fixed 1600 × 1200 windowed resolution.
 */
using UnityEngine;

namespace TorlaNor.LicenseManagement
{
    public class ScreenManager : IScreenManager
    {
        public ScreenManager() { }

        public void SetSpatConVrResolution()
        {
            Screen.SetResolution(1600, 1200, false);
        }
    }
}
