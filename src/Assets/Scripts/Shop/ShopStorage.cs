using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Shop
{
    /// <summary>
    /// Ownership and choice of one family of shop items, kept in PlayerPrefs under KeyPrefix.
    /// The first item of the list is owned and chosen from the start.
    /// </summary>
    public abstract class ShopStorage<TStorage, TInfo> : UnitySingleton<TStorage>
        where TStorage : ShopStorage<TStorage, TInfo>
        where TInfo : ShopItemInfo
    {
        protected abstract List<TInfo> Items { get; }

        /// <summary>
        /// Keys are KeyPrefix + "Bought" + id and KeyPrefix + "Active".
        /// </summary>
        protected abstract string KeyPrefix { get; }

        public bool IsBought(int id)
        {
            return id == Items[0].Id || PlayerPrefs.GetInt(KeyPrefix + "Bought" + id, 0) == 1;
        }

        public void SetBought(int id)
        {
            PlayerPrefs.SetInt(KeyPrefix + "Bought" + id, 1);
        }

        public TInfo ActiveItem
        {
            get
            {
                int id = PlayerPrefs.GetInt(KeyPrefix + "Active", Items[0].Id);
                return Items.Find(item => item.Id == id);
            }
        }

        public void SetActive(int id)
        {
            PlayerPrefs.SetInt(KeyPrefix + "Active", id);
        }
    }
}
