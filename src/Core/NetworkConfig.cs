/*
 * Serializable holder for the DAW and spatcon ports and the DAW IP address, each with a default
 * value.
 */
namespace TorlaNor.Core
{
    [System.Serializable]
    public class NetworkConfig
    {
        public int dawPort = 9000;
        public int spatConPort = 8000;
        public string dawIP = "10.0.6.254";
    }
}
