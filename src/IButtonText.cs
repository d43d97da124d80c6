namespace TorlaNor
{
    public interface IButtonText
    {
        /// <summary>
        /// Writes the label of the button.
        /// </summary>
        void SetText(string buttonText);
    }
}
