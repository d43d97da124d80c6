using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a Foreign visibility controller.
    /// </summary>
    public interface IForeignSourceVisibilityController
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:TorlaNor.Core.IForeignSourceVisibilityController"/> is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        bool Visible { get; set;}

        /// <summary>
        /// Occurs when Foreign source visibility was changed.
        /// </summary>
        event OnForeignSourceVisibilityUpdated ForeignSourceVisibilityChanged;
    }

    /// <summary>
    /// Delegate containing a reference to a method that gets executed when sourceVisibility of Foriegn Plugins is changed.
    /// </summary>
    public delegate void OnForeignSourceVisibilityUpdated();
}
