/*
 * Passes a UI toggle's state to the foreign-source visibility controller, inverted, so a toggle
 * that is on sets Visible to false. Init must run before the first change, and a Toggle must sit
 * on the same GameObject.
 */
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class ForeignSourceVisibilityBehaviour : MonoBehaviour
    {
        private IForeignSourceVisibilityController foreignSourceVisibilityController_;

        public void Init(IForeignSourceVisibilityController foreignSourceVisibilityController)
        {
            foreignSourceVisibilityController_ = foreignSourceVisibilityController;
        }

        public void OnVisibilityChanged()
        {
            foreignSourceVisibilityController_.Visible = !GetComponent<Toggle>().isOn;
        }
    }
}
