using UnityEngine.UI;

namespace Assets.Scripts.Shop.Bits
{
    /// <summary>
    /// An owned mallet; turning its toggle on chooses it.
    /// </summary>
    public class BoughtBitVisualizer : BaseBitVisualizer
    {
        public Toggle bitToggle;

        public void SetGroup(ToggleGroup group)
        {
            BindToggle(bitToggle, group);
        }
    }
}
