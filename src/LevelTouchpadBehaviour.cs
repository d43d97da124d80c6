/*
 * Shows or hides the level touchpad by switching a UI Toggle on or off through Show and Hide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor {
  public class LevelTouchpadBehaviour : MonoBehaviour, ILevelTouchpadBehaviour {

    [SerializeField]
    Toggle levelTouchpad;

    public void Show() {
      levelTouchpad.isOn = true;
    }
    public void Hide() {
      levelTouchpad.isOn = false;
    }
  }
}
