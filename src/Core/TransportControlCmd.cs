/*
 * Three transport commands, passed to and reported by ITransport and ITransportController.
 */
namespace TorlaNor.Core
{
    public enum TransportControlCmd
    {
        Play,
        Pause,
        Stop
    }
}
