using UnityEngine.UI;

namespace Assets.Scripts.Shop.Pucks
{
    /// <summary>
    /// An owned puck; turning its toggle on chooses it.
    /// </summary>
    public class BoughtPuckVisualizer : BasePuckVisualizer
    {
        public Toggle puckToggle;

        public void SetGroup(ToggleGroup group)
        {
            BindToggle(puckToggle, group);
        }
    }
}
