/*
 * Grants free coins on a cooldown kept by CoinsTimer. The button adds 3 coins and starts the
 * timer. After that the button stays disabled and the countdown is shown until the timer's tick
 * event refreshes the state. OnShow subscribes to that event and the close button unsubscribes
 * from it.
 */
using System;
using Assets.Scripts.Coins;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Popups
{
	class FreeCoinsPopup : Popup
	{
		public Text timer_text;
		public Button timer_btn;
		public static bool isMenuWindow;

		private CoinsTimer timer;

		public override void OnBackClick()
		{

		}

		public override void Close()
		{
			base.Close();
			if(isMenuWindow)
			{
				Buttons.stop = false;
				// Resetting the flag means a later opening from outside the menu leaves
				// Buttons.stop alone on close.
				isMenuWindow = false;
			}
		}

		public override void OnShow()
		{
			base.OnShow();
			timer.OnFiveCoinsTimerTick += OnFiveCoinsTimerTick;

			UpdateState();
        }

        void Update()
        {
			if (!timer.isTimerActive) return;

			// timer.time is read as seconds. For example, 3725 gives 1 hour, 2 minutes and 5
			// seconds, shown as "01 : 02: 05".
			TimeSpan span = TimeSpan.FromSeconds(timer.time);
			int hours = span.Hours;
			int minutes = span.Minutes;
			int seconds = span.Seconds;

			timer_text.text = string.Format("{0:00} : {1:00}: {2:00}", hours, minutes, seconds);    
        }

		private void Awake()
		{
			timer = CoinsTimer.Instance;
		}

		private void OnFiveCoinsTimerTick()
		{
			Debug.Log("Tick");
			UpdateState();
		}

		private void UpdateState()
		{
			Debug.Log("timer.isTimerActive " + timer.isTimerActive);
			timer_btn.interactable = !timer.isTimerActive;
			timer_text.gameObject.SetActive(timer.isTimerActive);
		}

		public void OnTimeCoinsBtnClick()
		{
			Currency.Instance.AddCoins(3);
			timer.StartTimer();
			UpdateState();
		}

		public void OnCloseBtnClick()
		{
			Close();
			timer.OnFiveCoinsTimerTick -= OnFiveCoinsTimerTick;
		}
	}
}
