using System;

namespace Assets.Scripts.Shop.Pucks
{
    /// <summary>
    /// A puck not bought yet; its button buys it and raises OnBought.
    /// </summary>
    public class PuckVisualizer : BasePuckVisualizer
    {
        public event Action<PuckVisualizer> OnBought;

        public void OnBuyBtnClick()
        {
            if (Buy() && OnBought != null)
            {
                OnBought(this);
            }
        }
    }
}
