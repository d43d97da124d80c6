using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description for a certain Timeline Behaviour (GameObject).
    /// A Timeline Behaviour is the implementation of the Timeline visuals & controls that one 
    /// can interact with in the VR room. Due to the fact that the technology might change in 
    /// the near future, we decided to abstract from the underlying visual & control system.
    /// </summary>
    public interface ITimelineBehaviour
    {
        /// <summary>
        /// Sets the slider transform to the correct position of the current hardware/controller handle.
        /// </summary>
        /// <param name="deviceHandle">Device handle.</param>
        void SetSliderTransform(GameObject deviceHandle);
    }
}
