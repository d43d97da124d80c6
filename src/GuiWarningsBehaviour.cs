/*
 * Shows the project-not-found warning object once the project settings passed to Init raise
 * ProjectNotFound. Nothing here hides it again.
 */
using UnityEngine;

namespace TorlaNor
{
    public class GuiWarningsBehaviour : MonoBehaviour 
    {
        [SerializeField]
        private GameObject projectNotFoundWarning = null;

        private IProjectSettings projectSettings_;

        public void Init(IProjectSettings projectSettings)
        {
            projectSettings.ProjectNotFound += OnProjectNotFound;
        }

        private void OnProjectNotFound()
        {
            projectNotFoundWarning.SetActive(true);
        }
    }
}
