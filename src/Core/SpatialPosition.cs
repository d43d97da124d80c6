/*
 * Holds a track's source position in both Cartesian and spherical form, using an
 * OscPositionControl for the coordinates and a DawControl for the position touch flag. Setting
 * either form recomputes the other and sends the Cartesian vector. Positions arriving from the DAW
 * update both forms and raise events, with a separate event for positions reported as coming from
 * the spatializer. Touch and Release send the touch flag only on a real change.
 */
using System;
using UnityEngine;

namespace TorlaNor.Core
{
    public class SpatialPosition : ISpatialPosition, IDisposable
    {
        public event Action ValueChange = () => { };
        public event Action ValueChangedFromSpatializer = () => { };
        public event Action SpatializerChanged = () => { };
        public event Action TouchChanged = () => { };

        public SpatialPosition(int id, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver, IDawControlFactory dawControlFactory = null, IOscPositionControlFactory oscPositionControlFactory = null)
        {
            dawControlFactory = dawControlFactory ?? new DawControlFactory();
            positionTouchCtrl_ = dawControlFactory.Create<float>(id, "/track/{0}/position/touch", oscTransmitter, oscReceiver);
            oscPositionControlFactory = oscPositionControlFactory ?? new OscPositionControlFactory();
            positionCtrl_ = oscPositionControlFactory.Create(id, oscTransmitter, oscReceiver);
            positionCtrl_.PositionChanged += HandleNewValue;
            cartesian_ = new Vector3();
            spherical_ = new SphericalCoordinates();
        }

        public bool IsPositionedFromSpatializer { get; private set; }

        public Vector3 Cartesian
        {
            get => cartesian_;
            set
            {
                cartesian_ = value;
                spherical_.SetCartesianPosition(cartesian_);
                positionCtrl_.Position = cartesian_;
            }
        }

        public SphericalCoordinates Spherical
        {
            get => spherical_;
            set
            {
                spherical_ = value;
                MathUtility.ConvertToCartesian(spherical_, ref cartesian_);
                positionCtrl_.Position = cartesian_;
            }
        }

        private void HandleNewValue()
        {
            // Copies from the position control, which updates its own vector before raising
            // PositionChanged, so both forms here reflect the incoming message.
            cartesian_ = positionCtrl_.Position;
            spherical_.SetCartesianPosition(cartesian_);
            var spatializerChanged = IsPositionedFromSpatializer != positionCtrl_.IsFromSpatializer;
            if (spatializerChanged)
            {
                IsPositionedFromSpatializer = positionCtrl_.IsFromSpatializer;
                SpatializerChanged();
            }
            ValueChange();
            // ValueChangedFromSpatializer also fires on the message that clears the spatializer
            // flag, so listeners see the switch away. For example, flags 1 then 0 raise it both
            // times, and a further 0 does not.
            if (IsPositionedFromSpatializer || spatializerChanged)
            {
                ValueChangedFromSpatializer();
            }
        }

        public bool IsTouched
        {
            // Reads the last touch value sent or received, and any value above zero counts as
            // touched.
            get => positionTouchCtrl_.Value > 0f;
        }

        public void Touch()
        {
            if (IsTouched)
            {
                return;
            }
            // The guard above keeps repeated Touch calls from sending again or raising
            // TouchChanged a second time.
            positionTouchCtrl_.Value = 1f;
            TouchChanged();
        }

        public void Release()
        {
            if (!IsTouched)
            {
                return;
            }
            positionTouchCtrl_.Value = 0f;
            TouchChanged();
        }

        public void Dispose()
        {
            if (positionTouchCtrl_ != null)
            {
                positionTouchCtrl_.Dispose();
            }
        }

        private readonly IOscPositionControl positionCtrl_;
        private readonly IDawControl<float> positionTouchCtrl_;
        private Vector3 cartesian_;
        private SphericalCoordinates spherical_;
    }
}
