using System.Collections.Generic;

namespace Assets.Scripts.Shop.Bits
{
    /// <summary>
    /// The shop's mallets, which are bought and which is chosen.
    /// </summary>
    public class BitsStorage : ShopStorage<BitsStorage, BitsInfo>
    {
        /// <summary>
        /// Two-player matches use the first two mallets; the first is the default.
        /// </summary>
        private readonly BitsInfoList bits = new BitsInfoList
        {
            bitList = new List<BitsInfo>
            {
                new BitsInfo(0, "Bits/red", 0),
                new BitsInfo(1, "Bits/blue", 10),
                new BitsInfo(2, "Bits/green", 20),
                new BitsInfo(3, "Bits/yellow", 30)
            }
        };

        protected override List<BitsInfo> Items
        {
            get { return bits.bitList; }
        }

        protected override string KeyPrefix
        {
            get { return "Bit"; }
        }

        public BitsInfoList GetBitsList()
        {
            return bits;
        }

        public BitsInfo ActiveBit
        {
            get { return ActiveItem; }
        }

        /// <summary>
        /// The bot's mallet in a normal match: a random one other than the player's.
        /// </summary>
        public BitsInfo ChooseRandomBit()
        {
            int activeIndex = bits.bitList.IndexOf(ActiveBit);
            int index = UnityEngine.Random.Range(0, bits.bitList.Count - 1);
            if (index >= activeIndex)
            {
                index++;
            }
            return bits.bitList[index];
        }

        /// <summary>
        /// The bot's mallet in one-on-one: a random one among all.
        /// </summary>
        public BitsInfo ChooseAllRandomBit()
        {
            return bits.bitList[UnityEngine.Random.Range(0, bits.bitList.Count)];
        }
    }
}
