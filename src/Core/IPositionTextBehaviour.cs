namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a position text behaviour.
    /// A position text behaviour is the concrete implementation for the text 
    /// visualization of a certain position of an object in three dimensional 
    /// space.
    /// </summary>
    public interface IPositionTextBehaviour
    {
        /// <summary>
        /// Sets the azimuth of the spherical position.
        /// </summary>
        /// <value>The azimuth.</value>
        string Azimuth { set; }

        /// <summary>
        /// Sets the elevation of the spherical position.
        /// </summary>
        /// <value>The elevation.</value>
        string Elevation { set; }

        /// <summary>
        /// Sets the distance from a certain reference point (head to be more precise).
        /// </summary>
        /// <value>The distance.</value>
        string Distance { set; }
    }
}
