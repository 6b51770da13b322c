using System;
using UnityEngine;

namespace Assets.Scripts.Coins
{
    /// <summary>
    /// The free-coins cooldown. Its end is kept in PlayerPrefs (DateTime ticks, UTC), so it runs
    /// across launches; OnFiveCoinsTimerTick is raised once when it ends.
    /// </summary>
    public class CoinsTimer : UnitySingleton<CoinsTimer>
    {
        private const double CooldownHours = 1;
        private const string EndKey = "CoinsTimerEnd";

        public event Action OnFiveCoinsTimerTick;

        private bool running;

        private DateTime End
        {
            get { return new DateTime(long.Parse(PlayerPrefs.GetString(EndKey, "0"))); }
        }

        public bool isTimerActive
        {
            get { return End > DateTime.UtcNow; }
        }

        /// <summary>
        /// Seconds left, 0 when the timer is not running.
        /// </summary>
        public float time
        {
            get { return isTimerActive ? (float)(End - DateTime.UtcNow).TotalSeconds : 0f; }
        }

        public void StartTimer()
        {
            PlayerPrefs.SetString(EndKey, DateTime.UtcNow.AddHours(CooldownHours).Ticks.ToString());
            running = true;
        }

        private void Start()
        {
            running = isTimerActive;
        }

        private void Update()
        {
            if (running && !isTimerActive)
            {
                running = false;
                if (OnFiveCoinsTimerTick != null)
                {
                    OnFiveCoinsTimerTick();
                }
            }
        }
    }
}
