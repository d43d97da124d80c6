namespace TorlaNor
{
    /// <summary>
    /// Shows and hides the start room and the 360 and 2D video screens.
    /// </summary>
    public interface IEnvironment
    {
        void ShowStartRoom();
        void HideStartRoom();
        void Show360VideoScreen();
        void Hide360VideoScreen();
        void Show2dVideoScreen();
        void Hide2dVideoScreen();
    }
}
