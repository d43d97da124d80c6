/*
 * Drives the license dialog. It validates key format, runs license and trial activation as
 * coroutines through an injected starter, and on success sets the window resolution and loads the
 * main scene; on failure it writes the licensor's message into the dialog. CheckActivationStatus
 * must run before the trial routine, because RunTrial branches on the license state that method
 * stores on the dialog. Dependencies come from the factory, and a new Factory is used when none is
 * passed.
 */
using System.Text.RegularExpressions;
using System.Collections;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor.LicenseManagement
{
    public class Presenter
    {
        private readonly IDialogBehaviour dialogBehaviour_;
        private readonly ISceneManager sceneManager_;
        private readonly IScreenManager screenManager_;
        private readonly ILicensor licensor_;
        private readonly ICoroutineStarter monoBehaviour_;
        /// <summary>
        /// Six groups of six uppercase hex characters joined by hyphens, for example
        /// 0A1B2C-0A1B2C-0A1B2C-0A1B2C-0A1B2C-0A1B2C; lowercase letters or spaces fail.
        /// </summary>
        private readonly Regex format_ = new Regex("^([A-F0-9]{6}-){5}[A-F0-9]{6}$");

        public Presenter(IDialogBehaviour dialogBehaviour, ICoroutineStarter monoBehaviourRoutineStarter, IFactory factory = null)
        {
            if (factory == null) { factory = new Factory(); }

            monoBehaviour_ = monoBehaviourRoutineStarter;
            dialogBehaviour_ = dialogBehaviour;
            sceneManager_ = factory.CreateSceneManager();
            screenManager_ = factory.CreateScreenManager();
            licensor_ = factory.CreateLicensor();
        }

        public bool CheckLicenseKeyFormat(string keyString)
        {
            return format_.IsMatch(keyString);
        }

        public void StartLicenseActivionRoutine(string keyString)
        {
            monoBehaviour_.StartCoroutine(ActivateLicense(keyString));
        }

        IEnumerator ActivateLicense(string keyString)
        {
            dialogBehaviour_.InfoMessage = "Attempting license activation.";

            // The half-second wait lets the dialog show the message before the synchronous
            // Activate call runs.
            yield return new WaitForSeconds(0.5f);

            var response = licensor_.Activate(keyString);

            if (response.CurrentState == LicenseState.Active)
            {
                // Resolution is set before the scene load replaces the current scene.
                screenManager_.SetSpatConVrResolution();
                sceneManager_.LoadMainScene();
            }
            else
            {
                dialogBehaviour_.InfoMessage = response.ErrorMessage;
            }
        }

        public void StartTrailActivionRoutine()
        {
            monoBehaviour_.StartCoroutine(RunTrial());
        }

        IEnumerator RunTrial()
        {
            dialogBehaviour_.InfoMessage = "Attempting trail activation.";

            yield return new WaitForSeconds(0.5f);

            // Uses the state cached on the dialog instead of asking the licensor again; only the
            // Inactive or other case requests a new trial.
            if (dialogBehaviour_.CurrentLicenseState == LicenseState.TrialActive)
            {
                screenManager_.SetSpatConVrResolution();
                sceneManager_.LoadMainScene();
                yield break;
            }
            else if (dialogBehaviour_.CurrentLicenseState == LicenseState.TrialExpired)
            {
                dialogBehaviour_.InfoMessage = "Your trial period has expired.";
                yield break;
            }
            else
            {
                var response = licensor_.ActivateTrial();

                if (response.CurrentState == LicenseState.TrialActive)
                {
                    screenManager_.SetSpatConVrResolution();
                    sceneManager_.LoadMainScene();
                }
                else
                {
                    dialogBehaviour_.InfoMessage = response.ErrorMessage;
                }
            }

        }

        public void CheckActivationStatus()
        {
            // Resets the button text first; only the trial-active case changes it again.
            dialogBehaviour_.TrialButtonText = "Evaluate";

            var response = licensor_.CheckActivationStatus();
            // Stored for RunTrial, which reads it later.
            dialogBehaviour_.CurrentLicenseState = response.CurrentState;

            switch (response.CurrentState)
            {
                case LicenseState.TrialActive:
                    dialogBehaviour_.TrialButtonText = "Continue Evaluation";
                    dialogBehaviour_.InfoMessage = "Thank you for trying ralvaRa TORLANOR! You still have " + response.TrialDaysRemaining + " days left in your evaluation period.";
                    break;
                case LicenseState.TrialExpired:
                    dialogBehaviour_.InfoMessage = "Your trial period has expired.";
                    break;
                case LicenseState.Active:
                    // An already-active license goes straight to the main scene.
                    sceneManager_.LoadMainScene();
                    break;
                default:
                    dialogBehaviour_.InfoMessage = response.ErrorMessage;
                    break;
            }
        }

        public void ResetLicenseFile()
        {
            licensor_.Reset();
            dialogBehaviour_.InfoMessage = "License File Reset";
        }

    }
}
