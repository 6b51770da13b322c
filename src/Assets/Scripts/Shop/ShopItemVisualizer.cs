using Assets.Scripts.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Shop
{
    /// <summary>
    /// A shop row: shows the item's sprite and price. Buy rows use Buy, owned rows BindToggle.
    /// </summary>
    public abstract class ShopItemVisualizer<TStorage, TInfo> : MonoBehaviour
        where TStorage : ShopStorage<TStorage, TInfo>
        where TInfo : ShopItemInfo
    {
        public Image image;
        public Text priceText;

        public TInfo Data { get; private set; }

        public void Init(TInfo info)
        {
            Data = info;
            image.sprite = Resources.Load<Sprite>(info.Path);
            priceText.text = info.Price.ToString();
        }

        /// <summary>
        /// Pays the price and marks the item bought; with too few coins shows the not-enough-money
        /// popup and returns false.
        /// </summary>
        protected bool Buy()
        {
            if (!Currency.Instance.Spend(Data.Price))
            {
                UnitySingleton<PopupsController>.Instance.Show(PopupType.NotEnoughMoney);
                return false;
            }
            UnitySingleton<TStorage>.Instance.SetBought(Data.Id);
            return true;
        }

        /// <summary>
        /// Puts the toggle in the page's group, on for the active item; turning it on makes the
        /// item active.
        /// </summary>
        protected void BindToggle(Toggle toggle, ToggleGroup group)
        {
            toggle.group = group;
            toggle.isOn = UnitySingleton<TStorage>.Instance.ActiveItem.Id == Data.Id;
            toggle.onValueChanged.AddListener(OnToggleChanged);
        }

        private void OnToggleChanged(bool isOn)
        {
            if (isOn)
            {
                UnitySingleton<TStorage>.Instance.SetActive(Data.Id);
            }
        }
    }
}
