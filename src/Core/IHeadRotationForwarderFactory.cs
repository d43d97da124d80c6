namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta-description for all factories 
    /// that create instances of IHeadRotationForwarder.
    /// </summary>
    public interface IHeadRotationForwarderFactory
    {
        /// <summary>
        /// This factory methods returns an instance of IHeadRotationForwarder by injecting
        /// all required dependencies.
        /// </summary>
        /// <returns>The head rotation forwarder ready for work.</returns>
        /// <param name="spatConAdapterInterface">Spat con adapter interface.</param>
        IHeadRotationForwarder CreateRalvaRaHeadMatrixUpdate(ISpatConAdapterInterface spatConAdapterInterface);
    }
}
