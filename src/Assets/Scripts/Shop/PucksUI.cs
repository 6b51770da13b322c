/*
 * Builds the puck shop list. For each puck from storage it spawns either a buyable or an owned
 * visualizer under the scroll content, and records the spawned objects in the same order as their
 * sibling positions. When a buyable visualizer raises OnBought, its object is swapped for an owned
 * one at the same slot and switched on. All owned visualizers join one toggle group.
 */
using Assets.Scripts.Popups;
using Assets.Scripts.Shop.Pucks;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Shop
{
    class PucksUI : Popup
    {
        public Text coinsText;
        PuckInfoList pucks;

        public BasePuckVisualizer puckprefab;
        public BasePuckVisualizer boughtpuckprefab;

        public GameObject scrollercontent;

        public ToggleGroup _toggleGroup;

        /// <summary>
        /// Spawned row objects, where slot i holds the object at sibling index i; ChangePuckPrefab
        /// relies on this to put a bought puck back in place.
        /// </summary>
        private List<GameObject> pucksobjlist = new List<GameObject>(); 

        void Awake()
        {
            coinsText.text = UnitySingleton<Currency>.Instance.CoinsCount.ToString();
            pucks = UnitySingleton<PuckStorage>.Instance.GetPuckList();
            
            // Index follows the puck list order, so the third puck gets sibling index 2 and list
            // slot 2.
            int index = 0;
            foreach (PuckInfo puck in pucks.puckList)
            {
                if (!UnitySingleton<PuckStorage>.Instance.IsBought(puck.Id))
                {
                    var prefab = InstantiatePrefab(puck, puckprefab, index) as PuckVisualizer;
                    prefab.OnBought += ChangePuckPrefab;
                }
                else
                {
                    var prefab = InstantiatePrefab(puck, boughtpuckprefab, index) as BoughtPuckVisualizer;
                    prefab.SetGroup(_toggleGroup);
                }
                index++;
            }
        }

        private BasePuckVisualizer InstantiatePrefab(PuckInfo puck, BasePuckVisualizer puckPrefab, int index)
        {
            GameObject pf = (GameObject)Instantiate(puckPrefab.gameObject);
            var vpf = pf.GetComponent<BasePuckVisualizer>();
            vpf.Init(puck);
            RectTransform rect = pf.GetComponent<RectTransform>();

            rect.SetParent(scrollercontent.transform);
            rect.localScale = Vector3.one;
            rect.SetSiblingIndex(index);
            pucksobjlist.Insert(index, pf.gameObject);
            return vpf;
        }

        private void ChangePuckPrefab(PuckVisualizer sender)
        {
            var puckInfo = sender.Data;
            // The position is read before removal so the replacement is inserted at the same slot;
            // a puck bought at slot 4 reappears at sibling index 4 and list slot 4.
            var index = pucksobjlist.IndexOf(sender.gameObject);
            Destroy(sender.gameObject);
            pucksobjlist.RemoveAt(index);

            var prefab = InstantiatePrefab(puckInfo, boughtpuckprefab, index) as BoughtPuckVisualizer;
            prefab.SetGroup(_toggleGroup);
            prefab.puckToggle.isOn = true;
        }

        public void OnBackBtnClick()
        {
            Application.LoadLevel("Shop");
        }

        /// <summary>
        /// Destroys every row tracked in pucksobjlist along with this popup, then empties the list.
        /// </summary>
        void OnDestroy()
        {
            foreach (GameObject gameObject in pucksobjlist)
            {
                Destroy(gameObject);
            }
            pucksobjlist.Clear();
        }
    }
}
