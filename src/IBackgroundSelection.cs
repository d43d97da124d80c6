namespace TorlaNor
{
    public interface IBackgroundSelection
    {
        /// <summary>
        /// Index into the available backdrops; stereoscopy is the stereo mode's dropdown value.
        /// </summary>
        void SetBackground(int index, int stereoscopy);
    }
}
