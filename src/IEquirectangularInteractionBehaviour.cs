namespace TorlaNor
{
    /// <summary>
    /// The marker on the panoramic map as the interaction moderator drives it.
    /// </summary>
    public interface IEquirectangularInteractionBehaviour
    {
        /// <summary>
        /// While true, a new gesture sends no touch.
        /// </summary>
        bool IsPositioning { get; }
        bool DraggingMode { set; }
        void SendTouchPosition();
        void SendReleasePosition();
        void UpdateSphericalPosition();
    }
}
