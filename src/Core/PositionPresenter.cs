/*
 * Connects a channel's spatial position to a position behaviour. Position changes are shown as
 * spherical coordinates, and spherical or cartesian edits from the behaviour are written back to
 * the position. Touch state flows from the position to IsPositioning, while touch and release
 * requests go from the behaviour to the position. When withFeedbackGuard is true, the display
 * handler and both edit handlers are wrapped in one shared FeedbackGuard; otherwise they are
 * subscribed as plain delegates.
 */
using System;
using UnityEngine;

namespace TorlaNor.Core
{
    public class PositionPresenter : IDisposable
    {
        private readonly ISpatialPosition spatialPosition_;
        private readonly IPositionBehaviour behaviour_;
        private readonly Action onPositionChange_;
        private readonly Action onTouchChanged_;
        private readonly Action<SphericalCoordinates> onSphericalChange_;
        private readonly Action<Vector3> onCartesianChange_;
        private readonly Action onTouch_;
        private readonly Action onRelease_;

        public PositionPresenter(IVirtualChannel channel, IPositionBehaviour behaviour, bool withFeedbackGuard)
        {
            spatialPosition_ = channel.Position;
            behaviour_ = behaviour;

            onPositionChange_ = (() => { behaviour.Spherical = spatialPosition_.Spherical; });

            Action<SphericalCoordinates> onSphericalChange =
                (sphericalPosition) => { spatialPosition_.Spherical = sphericalPosition; };

            Action<Vector3> onCartesianChange =
                (cartesianPosition) => { spatialPosition_.Cartesian = cartesianPosition; };

            // The delegates are replaced before any subscription is made, so the wrapped versions
            // are the ones added here and removed in Dispose.
            if (withFeedbackGuard)
            {
                var feedbackGuard = new FeedbackGuard();

                onPositionChange_ = feedbackGuard.Add(onPositionChange_);
                onSphericalChange = feedbackGuard.Add(onSphericalChange);
                onCartesianChange = feedbackGuard.Add(onCartesianChange);
            }

            onSphericalChange_ = onSphericalChange;
            onCartesianChange_ = onCartesianChange;
            behaviour.SphericalChanged += onSphericalChange;
            behaviour.CartesianChanged += onCartesianChange;
            spatialPosition_.ValueChange += onPositionChange_;

            onTouchChanged_ = () => { behaviour.IsPositioning = spatialPosition_.IsTouched; };
            spatialPosition_.TouchChanged += onTouchChanged_;

            // Pushes the current position and touch state once, so the behaviour starts in sync.
            onPositionChange_();
            onTouchChanged_();

            // Kept, so that Dispose unsubscribes them and touch and release stop reaching the
            // position.
            onTouch_ = () => { spatialPosition_.Touch(); };
            onRelease_ = () => { spatialPosition_.Release(); };
            behaviour.TouchPosition += onTouch_;
            behaviour.ReleasePosition += onRelease_;
        }

        public void Dispose()
        {
            spatialPosition_.ValueChange -= onPositionChange_;
            spatialPosition_.TouchChanged -= onTouchChanged_;
            behaviour_.SphericalChanged -= onSphericalChange_;
            behaviour_.CartesianChanged -= onCartesianChange_;
            behaviour_.TouchPosition -= onTouch_;
            behaviour_.ReleasePosition -= onRelease_;
        }
    }
}
