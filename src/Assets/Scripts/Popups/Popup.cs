using UnityEngine;

namespace Assets.Scripts.Popups
{
	/// <summary>
	/// Base of every screen shown over a scene by PopupsController.
	/// </summary>
	public class Popup : MonoBehaviour
	{
		public virtual void OnShow()
		{
		}

		/// <summary>
		/// Takes the popup down and drops it from the controller's opened popups, so the one below
		/// is on top again.
		/// </summary>
		public virtual void Close()
		{
			Destroy(gameObject);
			PopupsController.Instance.OnClosed(this);
		}

		/// <summary>
		/// The back key closes the popup unless a popup overrides it.
		/// </summary>
		public virtual void OnBackClick()
		{
			Close();
		}
	}
}
