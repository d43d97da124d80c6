/*
 * Creates DawControl instances through the IDawControlFactory interface, forwarding every argument
 * unchanged.
 */
namespace TorlaNor.Core
{
    public class DawControlFactory : IDawControlFactory
    {
        public IDawControl<T> Create<T>(int id, string address, IOscTransmitter oscTrans, IOscReceiver oscReceiver, bool notifyOnSet = false)
        {
            return new DawControl<T>(id, address, oscTrans, oscReceiver, notifyOnSet);
        }
    }
}
