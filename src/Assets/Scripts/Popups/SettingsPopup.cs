using UnityEngine.UI;

namespace Assets.Scripts.Popups
{
	/// <summary>
	/// Settings the next match reads: difficulty, table, speed and vibration, each a row of
	/// ToggleManager buttons, and the music and sound volumes.
	/// </summary>
	class SettingsPopup : Popup
	{
		public ToggleManager difficultToggle;
		public ToggleManager tableToggle;
		public ToggleManager speedToggle;
		public ToggleManager vibroToggle;
		public Slider musicSlider;
		public Slider soundSlider;
		/// <summary>
		/// True when opened from the menu, so closing unblocks the menu buttons.
		/// </summary>
		public static bool isMenuWindow;

		public override void OnBackClick()
		{
			Close();
		}

		public override void Close()
		{
			base.Close();
			if (isMenuWindow)
				Buttons.stop = false;
		}

		public override void OnShow()
		{
			base.OnShow();
			musicSlider.value = MusicMangerSingletone.Instance.volume;
			soundSlider.value = GameMusicManager.Instance.volume;
		}

		/// <summary>
		/// The index is 1-based as in ToggleManager.SetGraph: 1 is the first button of the row.
		/// </summary>
		public void OnDifficultBtnClick(int index)
		{
			Settings.difficult = (Settings.Difficult)(index - 1);
			difficultToggle.SetGraph(index);
		}

		public void OnTableBtnClick(int index)
		{
			Settings.table = (Settings.Table)(index - 1);
			tableToggle.SetGraph(index);
		}

		public void OnSpeedBtnClick(int index)
		{
			Settings.speed = (Settings.Speed)(index - 1);
			speedToggle.SetGraph(index);
		}

		/// <summary>
		/// The first button turns vibration on, the second off.
		/// </summary>
		public void OnVibroBtnClick(int index)
		{
			Settings.vibration = index == 1;
			vibroToggle.SetGraph(index);
		}

		public void OnMusicVolumeChanged(float value)
		{
			MusicMangerSingletone.Instance.volume = value;
		}

		public void OnSoundVolumeChanged(float value)
		{
			GameMusicManager.Instance.volume = value;
		}

		public void OnBackBtnClick()
		{
			Close();
		}
	}
}
