/*
 * Sends the Escape key, which is also the Android back button, to the open popup if there is one,
 * and otherwise to the OnBackClick hook.
 */
using Assets.Scripts.Popups;
using UnityEngine;

namespace Assets.Scripts
{
    public class BackClickHandler : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                HandleBackClick();
            }
        }

        private void HandleBackClick()
        {
            Popup popup = UnitySingleton<PopupsController>.Instance.OpenedPopup;
            if (popup != null)
            {
                popup.OnBackClick();
            }
            else
            {
                OnBackClick();
            }
        }

        /// <summary>
        /// Empty here; subclasses override it to give a screen its own back behaviour.
        /// </summary>
        protected virtual void OnBackClick()
        {
        }
    }
}
