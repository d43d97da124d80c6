/*
 * Creates the license-management objects, wraps the static Cryptlex LexActivator API in an
 * instance type, and defines a small immutable result value. Factory passes itself to every
 * Licensor it creates and returns new default implementations for scenes, screens and the
 * activator adapter. LexActivatorAdapter holds no state: each member calls the static LexActivator
 * method of the same name, passing its arguments through unchanged. Response groups a license
 * state, an error message and a trial-day count into read-only fields.
 */
using System;
using Cryptlex;
using UnityEngine;

namespace TorlaNor.LicenseManagement
{
    public class Factory : IFactory
    {
        public Factory()
        {
        }

        public ILicensor CreateLicensor()
        {
            // Each call returns a new Licensor that holds this factory, so separate Licensors
            // share the factory but not each other's state.
            return new Licensor(this);
        }

        public ISceneManager CreateSceneManager()
        {
            return new SceneManager();
        }

        public ILexActivatorAdapter CreateLexActivatorAdapter()
        {
            return new LexActivatorAdapter();
        }

        public IScreenManager CreateScreenManager()
        {
            return new ScreenManager();
        }
    }

    /// <summary>
    /// Calls go through this instance so callers depend on ILexActivatorAdapter instead of the
    /// static class; the return values are not checked or changed here.
    /// </summary>
    public class LexActivatorAdapter : ILexActivatorAdapter
    {
        public LexActivatorAdapter()
        {
        }

        public void SetLicenseKey(string licenseKey)
        {
            Cryptlex.LexActivator.SetLicenseKey(licenseKey);
        }

        public void SetProductData(string productData)
        {
            Cryptlex.LexActivator.SetProductData(productData);
        }

        public void SetProductId(string productId, Cryptlex.LexActivator.PermissionFlags flags)
        {
            Cryptlex.LexActivator.SetProductId(productId, flags);
        }

        public int IsTrialGenuine()
        {
            return Cryptlex.LexActivator.IsTrialGenuine();
        }

        public int IsLicenseGenuine()
        {
            return Cryptlex.LexActivator.IsLicenseGenuine();
        }

        public int ActivateTrial()
        {
            return Cryptlex.LexActivator.ActivateTrial();
        }

        public int ActivateLicense()
        {
            return Cryptlex.LexActivator.ActivateLicense();
        }

        public UInt32 GetTrialExpiryDate()
        {
            return Cryptlex.LexActivator.GetTrialExpiryDate();
        }

        public void Reset()
        {
            Cryptlex.LexActivator.Reset();
        }
    }

    public struct Response
    {
        public readonly LicenseState CurrentState;
        public readonly string ErrorMessage;
        public readonly UInt32 TrialDaysRemaining;

        /// <summary>
        /// trialDaysRemaining defaults to 0, so a response that has nothing to do with a trial can
        /// be built from a state and a message alone.
        /// </summary>
        public Response(LicenseState currentState, string errorMessage, UInt32 trialDaysRemaining = 0)
        {
            CurrentState = currentState;
            ErrorMessage = errorMessage;
            TrialDaysRemaining = trialDaysRemaining;
        }
    }
}
