using System.Collections.Generic;

namespace Assets.Scripts.Shop.Locations
{
    /// <summary>
    /// The shop's locations, which are bought and which is chosen.
    /// </summary>
    public class LocationsStorage : ShopStorage<LocationsStorage, LocationsInfo>
    {
        /// <summary>
        /// One location per Settings.Table, in its order; the first is the default.
        /// </summary>
        private readonly LocationsInfoList bgs = new LocationsInfoList
        {
            bgList = new List<LocationsInfo>
            {
                new LocationsInfo(0, "Locations/hockey", 0),
                new LocationsInfo(1, "Locations/football", 20),
                new LocationsInfo(2, "Locations/cosmos", 40)
            }
        };

        protected override List<LocationsInfo> Items
        {
            get { return bgs.bgList; }
        }

        protected override string KeyPrefix
        {
            get { return "Bg"; }
        }

        public LocationsInfoList GetBgsList()
        {
            return bgs;
        }

        public LocationsInfo ActiveBg
        {
            get { return ActiveItem; }
        }
    }
}
