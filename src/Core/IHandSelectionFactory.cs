namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta interface definition for
    /// a certain hand selection factory.
    /// </summary>
    public interface IHandSelectionFactory
    {
        /// <summary>
        /// This method needs to be implemented by every factory that wants to create instances of 
        /// type IHandSelection.
        /// </summary>
        /// <param name="virtualChannel">Virtual channel.</param>
        IHandSelection Create(IVirtualChannel virtualChannel);
    }
}
