namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description of the level text behaviour.
    /// The level text behaviour is a controller that is able to set a in VR representation level value  whithin a gain/level range.
    /// </summary>
    public interface ILevelTextBehaviour
    {
        /// <summary>
        /// The level is already formatted as a string; formatting is done by the presenter.
        /// </summary>
        string DbLevel { get; set;}
    }
}
