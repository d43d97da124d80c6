/*
 * Loads the "TorlaNorVR" scene in Single mode, replacing all loaded scenes; Unity's SceneManager
 * is aliased because this class shares its name.
 */
using UnityEngine.SceneManagement;
using MainSceneManager = UnityEngine.SceneManagement.SceneManager;

namespace TorlaNor.LicenseManagement
{
    public class SceneManager : ISceneManager
    {
        public SceneManager() { }

        public void LoadMainScene()
        {
            MainSceneManager.LoadScene("TorlaNorVR", LoadSceneMode.Single);
        }
    }
}
