using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Popups
{
	/// <summary>
	/// Shows popups from their prefabs and keeps the opened ones as a stack: the last shown is on
	/// top and closing it returns to the one below.
	/// </summary>
	public class PopupsController : UnitySingleton<PopupsController>
	{
		/// <summary>
		/// One prefab per PopupType, indexed by the type's value.
		/// </summary>
		public Popup[] popups;

		private List<Popup> opened = new List<Popup>();

		/// <summary>
		/// The popup on top, or null when none is open. Popups destroyed without Close (e.g. by a
		/// scene load) are dropped here.
		/// </summary>
		public Popup OpenedPopup
		{
			get
			{
				while (opened.Count > 0 && opened[opened.Count - 1] == null)
				{
					opened.RemoveAt(opened.Count - 1);
				}
				return opened.Count > 0 ? opened[opened.Count - 1] : null;
			}
		}

		internal void Show(PopupType type)
		{
			GameObject popupObj = (GameObject)Instantiate(popups[(int)type].gameObject);
			Popup popup = popupObj.GetComponent<Popup>();
			opened.Add(popup);
			popup.OnShow();
		}

		public void Close()
		{
			Popup popup = OpenedPopup;
			if (popup != null)
			{
				popup.Close();
			}
		}

		internal void OnClosed(Popup popup)
		{
			opened.Remove(popup);
		}
	}
}
