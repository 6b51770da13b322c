using UnityEngine.UI;

namespace Assets.Scripts.Popups
{
	/// <summary>
	/// Shop menu: the coins and the buttons to the free coins, locations, mallets and pucks pages,
	/// each shown over the shop.
	/// </summary>
	class ShopPopup : Popup
	{
		public Text coinsText;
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
			coinsText.text = Currency.Instance.CoinsCount.ToString();
		}

		public void OnFreeCoinsBtnClick()
		{
			// Over the shop, closing the free coins page keeps the buttons blocked.
			FreeCoinsPopup.isMenuWindow = false;
			PopupsController.Instance.Show(PopupType.FreeCoins);
		}

		public void OnBgsBtnClick()
		{
			PopupsController.Instance.Show(PopupType.Bgs);
		}

		public void OnBitsBtnClick()
		{
			PopupsController.Instance.Show(PopupType.Bits);
		}

		public void OnPucksBtnClick()
		{
			PopupsController.Instance.Show(PopupType.Pucks);
		}

		public void OnBackBtnClick()
		{
			Close();
		}
	}
}
