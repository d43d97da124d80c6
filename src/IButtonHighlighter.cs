namespace TorlaNor
{
    public interface IButtonHighlighter
    {
        /// <summary>
        /// Shows the highlight when true, hides it when false.
        /// </summary>
        void SetHighlight(bool isActive);
    }
}
