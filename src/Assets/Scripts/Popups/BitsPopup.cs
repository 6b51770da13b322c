/*
 * Lists every bit from BitsStorage in a scroll view, built once in Awake. Unbought bits use
 * bitprefab and subscribe to OnBought, while bought ones use boughtbitprefab and join the shared
 * toggle group. bitsobjlist follows the content's child order, so ChangeBitPrefab can find a
 * purchased entry's index, destroy it, insert the bought version at that slot and switch its
 * toggle on.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Shop.Bits;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Popups
{
	class BitsPopup : Popup
	{
		public UnityEngine.UI.Text coinsText;

		private BitsInfoList bits;
		public BaseBitVisualizer bitprefab;
		public BaseBitVisualizer boughtbitprefab;
		public GameObject scrollercontent;
		public ToggleGroup _toggleGroup;
		private List<GameObject> bitsobjlist = new List<GameObject>();

        public override void OnBackClick()
        {

        }

        public override void Close()
		{
			base.Close();
		}

		public override void OnShow()
		{
			base.OnShow();
		} 

		private BaseBitVisualizer InstantiatePrefab(BitsInfo bit, BaseBitVisualizer bitPrefab, int index)
		{
			GameObject bitsObj = Instantiate(bitPrefab.gameObject) as GameObject;
			var bitsviz = bitsObj.GetComponent<BaseBitVisualizer>();
			bitsviz.Init(bit);
			var bitRect = bitsObj.GetComponent<RectTransform>();
			bitRect.SetParent(scrollercontent.transform);
			bitRect.localScale = Vector3.one;
			bitRect.SetSiblingIndex(index);
			// Using Insert at index rather than Add keeps list positions equal to sibling indices.
			// This holds both when Awake fills slots 0, 1, 2 in turn and when a replacement goes
			// back into a freed slot.
			bitsobjlist.Insert(index, bitsObj.gameObject);
			return bitsviz;
		}

		private void ChangeBitPrefab(BitVisualizer sender)
		{
			var info = sender.Data;
			int index = bitsobjlist.IndexOf(sender.gameObject);
			Destroy(sender.gameObject);
			bitsobjlist.RemoveAt(index);
			var objViz = InstantiatePrefab(info, boughtbitprefab, index) as BoughtBitVisualizer;
			objViz.SetGroup(_toggleGroup);
			// Switching this toggle on inside _toggleGroup makes the newly bought bit the selected
			// one and turns the group's other toggles off.
			objViz.bitToggle.isOn = true;
		}

		public void OnBackBtnClick()
		{
			Close();
		}

		private void Awake()
		{
			coinsText.text = Currency.Instance.CoinsCount.ToString();
			bits = BitsStorage.Instance.GetBitsList();
			int i = 0;
			foreach (var bit in bits.bitList)
			{
				if (!BitsStorage.Instance.IsBought(bit.Id))
				{
					var bitObj = InstantiatePrefab(bit, bitprefab, i) as BitVisualizer;
					bitObj.OnBought += ChangeBitPrefab;
				}
				else
				{
					var bitObj = InstantiatePrefab(bit, boughtbitprefab, i) as BoughtBitVisualizer;
					bitObj.SetGroup(_toggleGroup);
				}
				i++;
			}
		}
	}
}
