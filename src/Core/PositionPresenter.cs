using System;
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// Two-way sync of spatial position. The guard is optional, and the factory builds this
    /// presenter without one.
    /// </summary>
    public class PositionPresenter : IDisposable
    {
        private readonly ISpatialPosition spatialPosition_;
        private readonly Action onPositionChange_;
        private readonly Action onTouchChanged_;

        public PositionPresenter(IVirtualChannel channel, IPositionBehaviour behaviour, bool withFeedbackGuard)
        {
            spatialPosition_ = channel.Position;

            onPositionChange_ = (() => { behaviour.Spherical = spatialPosition_.Spherical; });

            Action<SphericalCoordinates> onSphericalChange =
                (sphericalPosition) => { spatialPosition_.Spherical = sphericalPosition; };

            Action<Vector3> onCartesianChange =
                (cartesianPosition) => { spatialPosition_.Cartesian = cartesianPosition; };

            if (withFeedbackGuard)
            {
                var feedbackGuard = new FeedbackGuard();

                // The handlers are replaced by their guarded versions before subscription, so the
                // guard covers all three.
                onPositionChange_ = feedbackGuard.Add(onPositionChange_);
                onSphericalChange = feedbackGuard.Add(onSphericalChange);
                onCartesianChange = feedbackGuard.Add(onCartesianChange);
            }

            behaviour.SphericalChanged += onSphericalChange;
            behaviour.CartesianChanged += onCartesianChange;
            spatialPosition_.ValueChange += onPositionChange_;

            onTouchChanged_ = () => { behaviour.IsPositioning = spatialPosition_.IsTouched; };
            spatialPosition_.TouchChanged += onTouchChanged_;

            onPositionChange_();
            onTouchChanged_();

            // These lambdas are never unsubscribed, so touch and release still reach the position
            // after Dispose.
            behaviour.TouchPosition += () => { spatialPosition_.Touch(); };
            behaviour.ReleasePosition += () => { spatialPosition_.Release(); };
        }

        public void Dispose()
        {
            spatialPosition_.ValueChange -= onPositionChange_;
            spatialPosition_.TouchChanged -= onTouchChanged_;
        }
    }
}
