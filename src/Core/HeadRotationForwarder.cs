/*
 * Passes head-tracking matrices on to the registered callbacks, but only when a matrix differs
 * from the last one sent, so repeated identical frames cause no calls. Tracking starts at
 * identity, and Reset sends identity once unless identity was already the last value.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    public class HeadRotationForwarder : IHeadRotationForwarder
    {
        private Matrix4x4 lastSentMatrix_;
        public HeadRotationForwarder()
        {
            lastSentMatrix_ = Matrix4x4.identity;
        }

        public void AddHeadRotationCallback(System.Action<Matrix4x4> callback)
        {
            headRotationChangedCallbacks_ += callback;
        }

        public void   RemoveHeadRotationCallback(System.Action<Matrix4x4> callback)
        {
            headRotationChangedCallbacks_ -= callback;
        }

        public void UpdateHeadTracking(Matrix4x4 matrix)
        {
            if (lastSentMatrix_ == matrix)
            {
                return;
            }
            // The matrix is recorded even when no callbacks are registered, so a later subscriber
            // does not receive it until it changes.
            lastSentMatrix_ = matrix;
            if (headRotationChangedCallbacks_ != null)
            {
                headRotationChangedCallbacks_(matrix);
            }
        }

        public void Reset()
        {
            // Because the stored value starts as identity, calling Reset before any non-identity
            // update sends nothing.
            if (lastSentMatrix_ == Matrix4x4.identity)
            {
                return;
            }
            if (headRotationChangedCallbacks_ != null)
            {
                headRotationChangedCallbacks_(Matrix4x4.identity);
            }
            lastSentMatrix_ = Matrix4x4.identity;
        }

        private System.Action<Matrix4x4> headRotationChangedCallbacks_;
    }
}
