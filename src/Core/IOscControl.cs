namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a osc control factory.
    /// An osc control factory is a entity that is able to instantiate various
    /// concrete implementations of IOscControl that have to be passed to this 
    /// factory.
    /// </summary>
    /// <typeparam name="T">The value type of the control element.</typeparam>
    public interface IOscControlFactory<T>
    {
        /// <summary>
        /// Binds address on the receiver; received is called with each incoming value of type T.
        /// </summary>
        IOscControl<T> Create(
            IOscTransmitter oscTransmitter,
            IOscReceiver oscReceiver,
            System.Action<T> received,
            string address);
    }

    /// <summary>
    /// This interface serves as a meta description for an OSC Control.
    /// An OSC Control can be described as a remote object that consists 
    /// of a certain control element with the state of type T and a, in
    /// comparison to the current host system, remote endpoint. A OSC 
    /// Control is able to send the current state of a certain control 
    /// element to the remote endpoint as well as defining a method/call
    /// back that gets executed when new values arrive.
    /// </summary>
    /// <typeparam name="T">The type parameter.</typeparam>
    public interface IOscControl<T>
    {
        /// <summary>
        /// Sends to the same address the control is bound to.
        /// </summary>
        void SendValue(T value);

        /// <summary>
        /// Removes the receiver binding; after this, received is no longer called.
        /// </summary>
        void Unbind();
    }
}
