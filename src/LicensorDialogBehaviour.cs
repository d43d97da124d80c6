/*
 * Drives the license dialog as the view and coroutine host of a LicenseManagement.Presenter. Start
 * asks the presenter for the activation status and stops there when the state is Active. Otherwise
 * it opens the main and license windows, disables the trial button after an expired trial and
 * starts checking typed keys. Button handlers forward to the presenter or switch between the
 * license and activation windows.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TorlaNor.Core;
namespace TorlaNor {
  public class LicensorDialogBehaviour
      : MonoBehaviour, LicenseManagement.IDialogBehaviour, ICoroutineStarter {

    [SerializeField]
    GameObject licenseWindow;
    [SerializeField]
    GameObject mainWindow;
    [SerializeField]
    GameObject activationWindow;
    [SerializeField]
    Text infoMessage;
    [SerializeField]
    InputField keyInputField;
    [SerializeField]
    Button trialButton;
    [SerializeField]
    Button okButton;
    LicenseManagement.Presenter presenter_;
    Text trialButtonText_;
    public LicenseManagement.LicenseState CurrentLicenseState { get; set; }
    public string TrialButtonText { set => trialButtonText_.text = value; }
    public string InfoMessage { set => infoMessage.text = value; }
    void Start() {
      trialButtonText_ = trialButton.GetComponentInChildren<Text>();

      // The dialog is passed both as the dialog view and as the ICoroutineStarter the presenter
      // runs its routines on.
      presenter_ = new LicenseManagement.Presenter(this, this, null);
      presenter_.CheckActivationStatus();
      // CurrentLicenseState is read straight after CheckActivationStatus, and when it is Active no
      // window opens and no key listener is added.
      if (CurrentLicenseState == LicenseManagement.LicenseState.Active) return;
      ShowMainWindow();
      SetButtonActivation();
      ShowLicenseWindow();
      keyInputField.onValueChanged.AddListener(OnInputValueChanged);
    }
    void ShowMainWindow() => mainWindow.SetActive(true);
    void ShowLicenseWindow() {
      activationWindow.SetActive(false);
      licenseWindow.SetActive(true);
    }
    void ShowActivationWindow() {
      activationWindow.SetActive(true);
      // Focuses the key field once the activation window is active, so typing goes straight into
      // it.
      keyInputField.Select();
      licenseWindow.SetActive(false);
    }
    void HideActivationWindow() {
      activationWindow.SetActive(false);
      licenseWindow.SetActive(true);
    }
    void SetButtonActivation() {
      if (CurrentLicenseState == LicenseManagement.LicenseState.TrialExpired) {
        trialButton.interactable = false;
      }
    }
    void OnInputValueChanged(string keyString) {
      // The OK button is enabled only while the presenter accepts the typed key's format.
      okButton.interactable = presenter_.CheckLicenseKeyFormat(keyString);
    }
    public void OnTrialButtonClicked() {
      presenter_.StartTrailActivionRoutine();
    }
    public void OnBuyButtonClicked() {
      // Opens the purchase page in the system browser.
      Application.OpenURL(
        "https://www.vendor.example/products/torlanor?utm_campaign=products&utm_source=torlanor&utm_medium=SC-product&utm_content=SC-buy-button");
    }
    public void OnActivationButtonClicked() {
      ShowActivationWindow();
    }
    public void OnBackButtonClicked() {
      HideActivationWindow();
    }
    public void OnOkButtonClicked() {
      presenter_.StartLicenseActivionRoutine(keyInputField.text);
    }
    public void OnResetButtonClicked() {
      presenter_.ResetLicenseFile();
    }
    /// <summary>
    /// These explicit interface members run the presenter's coroutines on this MonoBehaviour, so
    /// they end when this object is deactivated or destroyed.
    /// </summary>
    Coroutine ICoroutineStarter.StartCoroutine(IEnumerator routine) {
      return StartCoroutine(routine);
    }
    void ICoroutineStarter.StopCoroutine(IEnumerator routine) {
      StopCoroutine(routine);
    }
  }
}
