/*
 * Runs a calibration started by Calibrate and ended by Stop, with separate parameterless events
 * for finishing and aborting.
 */
using System;

namespace TorlaNor
{
    public interface IPositionCalibrator
    {
        event Action OnFinished;
        event Action OnAbort;
        void Calibrate();
        void Stop();
    }
}
