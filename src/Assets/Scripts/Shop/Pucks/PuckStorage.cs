using System.Collections.Generic;

namespace Assets.Scripts.Shop.Pucks
{
    /// <summary>
    /// The shop's pucks, which are bought and which is chosen.
    /// </summary>
    public class PuckStorage : ShopStorage<PuckStorage, PuckInfo>
    {
        /// <summary>
        /// The first puck is the default.
        /// </summary>
        private readonly PuckInfoList pucks = new PuckInfoList
        {
            puckList = new List<PuckInfo>
            {
                new PuckInfo(0, "Pucks/black", 0),
                new PuckInfo(1, "Pucks/red", 10),
                new PuckInfo(2, "Pucks/gold", 20)
            }
        };

        protected override List<PuckInfo> Items
        {
            get { return pucks.puckList; }
        }

        protected override string KeyPrefix
        {
            get { return "Puck"; }
        }

        public PuckInfoList GetPuckList()
        {
            return pucks;
        }

        public PuckInfo ActivePuck
        {
            get { return ActiveItem; }
        }
    }
}
