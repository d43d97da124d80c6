namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a certain HeadRotationController
    /// that is responsible for handling headrotation information and sending it 
    /// to remote locations on the network (Spat-Con5-Proxy).
    /// </summary>
    public interface IHeadRotationSettings
    {
        /// <summary>
        /// Turns sending the head rotation to the ralvaRa endpoint on or off.
        /// </summary>
        bool SendHeadRotationRalvaRa { get; set; }
    }
}
