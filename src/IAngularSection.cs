namespace TorlaNor
{
    public interface IAngularSection
    {
        /// <summary>
        /// Tells whether a polar point lies inside the section.
        /// </summary>
        bool IsInsideSection(PolarCoordinates polarCoordinates);
    }
}
