/*
 * Runs a delayed calibration: Calibrate starts a 1.5-second timer and shows the canvas with its
 * progress bar, and Update must then be called regularly to advance the bar and, once the timer
 * finishes, calibrate camera position and rotation, hide the UI and raise OnFinished. Stop cancels
 * a running countdown, resets and hides the UI and raises OnAbort.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    /// <summary>
    /// Calibrates the Virtual Reality landmark.
    /// 
    /// Implements rendering of canvas and progress bar and execution of calibration.
    /// </summary>
    public class PositionCalibrator : IPositionCalibrator
    {
        private const float CALIBRATION_EXECUTION_DELAY = 1.5f;
        private readonly ICalibrationCanvas calibrationCanvas_;
        private readonly ICameraManager cameraManager_;
        private readonly IPassiveTimer passiveTimer_;

        /// <summary>
        /// Empty default handlers let the events be raised without null checks.
        /// </summary>
        public event Action OnFinished = () => { };
        public event Action OnAbort = () => { };

        public PositionCalibrator(
            ICalibrationCanvas calibrationCanvas, 
            ICameraManager cameraManager, 
            IPassiveTimer passiveTimer)
        {
            calibrationCanvas_ = calibrationCanvas;
            cameraManager_ = cameraManager;
            passiveTimer_ = passiveTimer;

            calibrationCanvas_.HideProgressBar();
        }

        public void Calibrate()
        {
            // While a countdown runs, further calls are ignored and the timer is not restarted.
            if(passiveTimer_.GetStatus().State == TimerStatus.Status.Running)
            {
                return;
            }

            passiveTimer_.Start(CALIBRATION_EXECUTION_DELAY);
            calibrationCanvas_.ShowCanvas();
            calibrationCanvas_.ShowProgressBar();
        }

        public void Stop()
        {
            // Only a running countdown can be aborted; otherwise OnAbort is not raised.
            if(passiveTimer_.GetStatus().State != TimerStatus.Status.Running)
            {
                return;
            }

            passiveTimer_.Stop();

            calibrationCanvas_.UpdateProgressBar(0.0f);
            calibrationCanvas_.HideProgressBar();
            calibrationCanvas_.HideCanvas();

            OnAbort();
        }

        public void Update()
        {
            switch(passiveTimer_.GetStatus().State)
            {
                case TimerStatus.Status.Paused:
                    break;
                
                case TimerStatus.Status.Running:
                    // The bar receives the remaining fraction, so it falls from 1 toward 0; 0.6 s
                    // left gives 0.4.
                    calibrationCanvas_.UpdateProgressBar(passiveTimer_.GetStatus().RemainingTime / CALIBRATION_EXECUTION_DELAY);
                    break;

                case TimerStatus.Status.Finished:
                    cameraManager_.CalibratePosition();
                    cameraManager_.CalibrateRotation();
                    // Stopping returns the timer to Paused, so later Updates do nothing and the
                    // finish is handled only once.
                    passiveTimer_.Stop();

                    calibrationCanvas_.HideCanvas();
                    calibrationCanvas_.HideProgressBar();
                    OnFinished();
                    break;
            }
        }
    }
}
