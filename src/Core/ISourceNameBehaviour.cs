namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a behaviour that shows 
    /// the name of an audio source.
    /// </summary>
    public interface ISourceNameBehaviour
    {
        /// <summary>
        /// Display name of the source, shown as text.
        /// </summary>
        string Name { get; set;}
    }
}
