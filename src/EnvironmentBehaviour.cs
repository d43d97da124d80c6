/*
 * Holds the scene's start room and video screens and shows or hides them on request. Awake puts
 * them in the start state, with the start room shown and both video screens hidden.
 */
using UnityEngine;

namespace TorlaNor
{
    public class EnvironmentBehaviour : MonoBehaviour, IEnvironment
    {
        [SerializeField]
        private GameObject startRoom = null;
        [SerializeField]
        private GameObject video360 = null;
        [SerializeField]
        private GameObject video360Mono = null;
        [SerializeField]
        private GameObject video2D = null;

        void Awake()
        {
            ShowStartRoom();
            Hide360VideoScreen();
            Hide2dVideoScreen();
        }

        public void ShowStartRoom()
        {
            startRoom.SetActive(true);
        }

        public void HideStartRoom()
        {
            startRoom.SetActive(false);
        }

        /// <summary>
        /// The 360 screen is made of two objects, video360 and video360Mono, and both methods here
        /// show or hide them together.
        /// </summary>
        public void Show360VideoScreen()
        {
            video360.SetActive(true);
            video360Mono.SetActive(true);
        }

        public void Hide360VideoScreen()
        {
            video360.SetActive(false);
            video360Mono.SetActive(false);
        }

        public void Show2dVideoScreen()
        {
            video2D.SetActive(true);
        }

        public void Hide2dVideoScreen()
        {
            video2D.SetActive(false);
        }
    }
}
