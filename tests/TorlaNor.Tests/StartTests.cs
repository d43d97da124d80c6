/*
 * Runs the start-up path: the licence dialog's scene, the guard that asks to quit when the licence
 * object is absent, and the main scene's first run and quit. The licence and guard tests reset the
 * shared player loop at both ends, while the main scene test relies on disposing MainScene. All
 * waiting is done in simulated frames.
 */
using System.IO;
using TorlaNor.LicenseManagement;
using TorlaNor.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace TorlaNor.Tests
{
    public class StartTests
    {
        [Fact]
        public void LicenceDialogShowsTheRefusalAndChecksTheKeyFormat()
        {
            PlayerLoop.Reset();
            Scenes.Register();
            SceneManager.LoadScene(Scenes.LICENCE);
            PlayerLoop.Frame(0.1f);
            var dialog = GameObject.Find("L1CenSe").GetComponent<LicensorDialogBehaviour>();
            var text = GameObject.Find("infoMessage").GetComponent<Text>();
            Assert.Equal(LicenseState.Inactive, dialog.CurrentLicenseState);
            Assert.Equal("Evaluate", GameObject.Find("trialButton").GetComponentInChildren<Text>().text);

            var key = GameObject.Find("keyInputField").GetComponent<InputField>();
            var ok = GameObject.Find("okButton").GetComponent<Button>();
            // The first key, with its first group in lower case, leaves OK disabled, and the
            // second enables it, so the format check runs each time the text changes.
            key.text = "abcdef-ABCDEF-ABCDEF-ABCDEF-ABCDEF-ABCDEF";
            Assert.False(ok.interactable);
            key.text = "ABCDEF-012345-ABCDEF-ABCDEF-ABCDEF-ABCDEF";
            Assert.True(ok.interactable);

            dialog.OnOkButtonClicked();
            Assert.Equal("Attempting license activation.", text.text);
            // Ten frames of 0.1 s give the activation a second of simulated time to fail.
            for (int i = 0; i < 10; ++i)
            {
                PlayerLoop.Frame(0.1f);
            }
            Assert.Equal("Invalid license!", text.text);

            dialog.OnTrialButtonClicked();
            for (int i = 0; i < 10; ++i)
            {
                PlayerLoop.Frame(0.1f);
            }
            Assert.Equal("Invalid trail license!", text.text);
            // A refused trial leaves the dialog open and does not ask to quit.
            Assert.NotNull(GameObject.Find("L1CenSe"));
            Assert.False(PlayerLoop.QuitRequested);
            PlayerLoop.Reset();
        }

        [Fact]
        public void GuardQuitsWithoutTheLicenceObject()
        {
            PlayerLoop.Reset();
            // Creating the guard on an object with another name is enough: the quit request is
            // already raised before any frame runs.
            new GameObject("Other", typeof(LicenseGuardBehaviour));
            Assert.True(PlayerLoop.QuitRequested);
            PlayerLoop.Reset();
        }

        [Fact]
        public void MainSceneStartsRunsAndWritesItsFilesOnQuit()
        {
            using (var scene = new MainScene())
            {
                // The settings file exists right after start; it is deleted below, so finding it
                // after Quit proves that the quit wrote it again.
                var settingsFile = Path.Combine(scene.DataPath, "torlanor_settings.spatcon");
                Assert.True(File.Exists(settingsFile));
                scene.Frames(30);
                Assert.True(GameObject.Find("projectNotFoundWarning").activeInHierarchy);

                File.Delete(settingsFile);
                PlayerLoop.Quit();
                // Comparing the error log to an empty string puts the whole log into the failure
                // message.
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
                Assert.True(File.Exists(settingsFile));
                // Quit also writes the temporary project.
                Assert.True(File.Exists(ApplicationSettings.GetTempProjectPath()));
            }
        }
    }
}
