namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a spatializer indicator behaviour.
    /// A spatzialier indicator behaviour is the concrete implementation for the UI element(GameObject) 
    /// that indicates whether a audio source has been registered with a spatializer that is able to 
    /// spatialize the audio signal being processed.
    /// </summary>
    public interface ISpatializerIndicatorBehaviour
    {
        /// <summary>
        /// Write-only indicator of whether the source is registered with a spatializer.
        /// </summary>
        bool IsSpatialized { set; }
    }
}
