using System;

namespace Assets.Scripts.Shop.Locations
{
    /// <summary>
    /// A location not bought yet; its button buys it and raises OnBought.
    /// </summary>
    public class BgVisualizer : BaseBgVisualizer
    {
        public event Action<BgVisualizer> OnBought;

        public void OnBuyBtnClick()
        {
            if (Buy() && OnBought != null)
            {
                OnBought(this);
            }
        }
    }
}
