using UnityEngine.UI;

namespace Assets.Scripts.Shop.Locations
{
    /// <summary>
    /// An owned location; turning its toggle on chooses it.
    /// </summary>
    public class BoughtBgVisualizer : BaseBgVisualizer
    {
        public Toggle bgToggle;

        public void SetGroup(ToggleGroup group)
        {
            BindToggle(bgToggle, group);
        }
    }
}
