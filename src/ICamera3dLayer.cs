namespace TorlaNor
{
    /// <summary>
    /// Shows or hides the scene layers on the 3D camera.
    /// </summary>
    public interface ICamera3dLayer
    {
        void ShowAll();
        void HideAll();
    }
}
