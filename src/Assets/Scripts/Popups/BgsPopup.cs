/*
 * Builds the shop list of background locations once in Awake, cloning either the unbought or the
 * bought prefab for each entry under the scroller content. bgsobjlist is kept in the same order as
 * the content's children, so an entry's list index equals its sibling index. When an unbought
 * entry raises OnBought, ChangeBgPrefab swaps it in place for the bought version and selects it in
 * the shared toggle group.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Shop.Locations;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Popups
{
	class BgsPopup : Popup
	{
		public UnityEngine.UI.Text coinsText;

		private LocationsInfoList bgs;
		public BaseBgVisualizer bgprefab;
		public BaseBgVisualizer boughtbgprefab;
		public GameObject scrollercontent;
		public ToggleGroup _toggleGroup;
		private List<GameObject> bgsobjlist = new List<GameObject>();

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

		private void Awake()
		{
			coinsText.text = Currency.Instance.CoinsCount.ToString();
		    bgs = LocationsStorage.Instance.GetBgsList();
		    int i = 0;
		    foreach (var bg in bgs.bgList)
		    {
		        if(!LocationsStorage.Instance.IsBought(bg.Id))
		        {
		            // bgprefab must carry a BgVisualizer and boughtbgprefab a BoughtBgVisualizer,
		            // or the as cast yields null and the following line throws.
		            var bgObj = InstantiatePrefab(bg, bgprefab, i) as BgVisualizer;
		            bgObj.OnBought += ChangeBgPrefab;
                }
                else
		        {
		            var bgObj = InstantiatePrefab(bg, boughtbgprefab, i) as BoughtBgVisualizer;
                    bgObj.SetGroup(_toggleGroup);
                }
		       i++;
		    }
		}

	    private BaseBgVisualizer InstantiatePrefab(LocationsInfo bg, BaseBgVisualizer bgPrefab, int index)
	    {
	        GameObject bgsObj = Instantiate(bgPrefab.gameObject) as GameObject;
	        var bgsviz = bgsObj.GetComponent<BaseBgVisualizer>();
	        bgsviz.Init(bg);
	        var bgRect = bgsObj.GetComponent<RectTransform>();
	        bgRect.SetParent(scrollercontent.transform);
	        // SetParent keeps world position and scale by default, so local scale is reset to 1 to
	        // keep the clone at prefab size inside the scaled content.
	        bgRect.localScale = Vector3.one;
	        bgRect.SetSiblingIndex(index);
	        bgsobjlist.Insert(index, bgsObj.gameObject);
			return bgsviz;
	    }

	    private void ChangeBgPrefab(BgVisualizer sender)
		{
			var info = sender.Data;
			int index = bgsobjlist.IndexOf(sender.gameObject);
			// Destroy only takes effect at the end of the frame, so the list entry is removed
			// explicitly and the replacement is inserted at the same index. For example, an item
			// bought in slot 2 stays in slot 2.
			Destroy(sender.gameObject);
			bgsobjlist.RemoveAt(index);
			var objViz = InstantiatePrefab(info, boughtbgprefab,index) as BoughtBgVisualizer;
			objViz.SetGroup(_toggleGroup);
			objViz.bgToggle.isOn = true;
		}

		public void OnBackBtnClick()
		{
			Close();
		}
        
	}
}
