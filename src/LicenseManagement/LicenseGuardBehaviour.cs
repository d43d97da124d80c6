/*
 * On Awake, quits the application unless an active GameObject with that exact name is found.
 */
using UnityEngine;

namespace TorlaNor.LicenseManagement {
  public class LicenseGuardBehaviour : MonoBehaviour {
    void Awake() {
      if (GameObject.Find("L1CenSe") == null) {
        Application.Quit();
      }
    }
  }
}
