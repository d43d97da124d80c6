/*
 * Turns headset events from OVRManager and SteamVR into three plain events. OVRManager's acquire
 * and loss map to HmdConnected and HmdDisconnected. A SteamVR device event only counts when the
 * device is an HMD, and maps to HmdConnected or HmdNotConnected. CheckConnectionOnStart reports
 * the initial state from Unity's XR presence flag.
 */
using System;

namespace TorlaNor
{
    public class HmdConnectionHandler : IHmdConnection
    {
        public event Action HmdConnected         = () => { };
        public event Action HmdNotConnected      = () => { };
        public event Action HmdDisconnected      = () => { };

        public HmdConnectionHandler()
        {
            OVRManager.HMDAcquired += OnHmdConnected;
            OVRManager.HMDLost += OnHmdDisconnected;
            SteamVR_Events.DeviceConnected.Listen(OnSteamDeviceConnected);
        }

        public void CheckConnectionOnStart()
        {
            // Raises exactly one of HmdConnected or HmdNotConnected.
            if(UnityEngine.XR.XRDevice.isPresent) {
                HmdConnected();
            }
            else {
                HmdNotConnected();
            }
        }

        private void OnHmdConnected()
        {
            HmdConnected();
        }

        private void OnHmdDisconnected()
        {
            HmdDisconnected();
        }

        /// <summary>
        /// Only an HMD-class device connecting or disconnecting is reported.
        /// </summary>
        private void OnSteamDeviceConnected(int index, bool connected)
        {
            var deviceClass = Valve.VR.OpenVR.System.GetTrackedDeviceClass((uint) index);
            if(connected) {
                if(deviceClass == Valve.VR.ETrackedDeviceClass.HMD) {
                    HmdConnected();
                }
            }
            else if(deviceClass == Valve.VR.ETrackedDeviceClass.HMD) {
                HmdNotConnected();
            }    
        }
    }
}
