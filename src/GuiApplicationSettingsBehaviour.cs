/*
 * Edits the network settings through input fields and pushes each change on to the connections
 * that use it. A settings-changed event fills the four fields. Each setter stores the new string
 * on the settings object and then reapplies connections. The head-rotation port goes only to the
 * spatial-controller adapter, the two ports go only to the transport, and the DAW IP goes to both.
 * Edits take effect immediately but are written to disk only when UnityEventSaveSettings is
 * called.
 */
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class GuiApplicationSettingsBehaviour : MonoBehaviour
    {
        [SerializeField] InputField dawPortInputField;
        [SerializeField] InputField spatConPortInputField;
        [SerializeField] InputField headRotationPortInputField;
        [SerializeField] InputField dawIpInputField;
        [SerializeField] Text versionText;

        ISpatConAdapterInterface spatConAdapterInterface_;
        IApplicationSettings applicationSettings_;
        ITransport transport_;

        public void Init(IApplicationSettings applicationSettings, ITransport transport, ISpatConAdapterInterface spatConAdapterInterface)
        {
            spatConAdapterInterface_ = spatConAdapterInterface;
            applicationSettings_ = applicationSettings;
            transport_ = transport;
            applicationSettings.ApplicationSettingsChanged += OnApplicationSettingsChanged;
            // Falls back to a fixed label when the build has no version string.
            versionText.text = (string.IsNullOrEmpty(Application.version)) ? "1.4" : Application.version;
        }

        void OnApplicationSettingsChanged(IApplicationSettings settings)
        {
            headRotationPortInputField.text = settings.HeadRotationPort;
            spatConPortInputField.text = settings.SpatConPort;
            dawPortInputField.text = settings.DawPort;
            dawIpInputField.text = settings.DawIp;
        }

        public void UnityEventSaveSettings()
        {
            applicationSettings_.WriteToFile();
        }

        public void UnityEventSetHeadRotationPort(string headRotationPort)
        {
            applicationSettings_.HeadRotationPort = headRotationPort;
            spatConAdapterInterface_.ApplyConnectionParameters();
        }

        public void UnityEventSetSpatConPort(string spatConPort)
        {
            applicationSettings_.SpatConPort = spatConPort;
            // Ports are stored as strings and read back as parsed values through GetSpatConPort
            // and GetDawPort. The full port and IP triple is passed each time, so the transport
            // reconnects with one consistent set.
            transport_.ApplyConnectionParameters(applicationSettings_.GetSpatConPort(), applicationSettings_.GetDawPort(), applicationSettings_.DawIp);
        }

        public void UnityEventSetDawPort(string dawPort)
        {
            applicationSettings_.DawPort = dawPort;
            transport_.ApplyConnectionParameters(applicationSettings_.GetSpatConPort(), applicationSettings_.GetDawPort(), applicationSettings_.DawIp);
        }

        public void UnityEventDawIp(string dawIp)
        {
            // Both connection targets are reapplied here, in this order.
            applicationSettings_.DawIp = dawIp;
            spatConAdapterInterface_.ApplyConnectionParameters();
            transport_.ApplyConnectionParameters(applicationSettings_.GetSpatConPort(), applicationSettings_.GetDawPort(), applicationSettings_.DawIp);
        }
    }
}
