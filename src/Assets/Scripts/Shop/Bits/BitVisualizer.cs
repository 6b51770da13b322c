using System;

namespace Assets.Scripts.Shop.Bits
{
    /// <summary>
    /// A mallet not bought yet; its button buys it and raises OnBought.
    /// </summary>
    public class BitVisualizer : BaseBitVisualizer
    {
        public event Action<BitVisualizer> OnBought;

        public void OnBuyBtnClick()
        {
            if (Buy() && OnBought != null)
            {
                OnBought(this);
            }
        }
    }
}
