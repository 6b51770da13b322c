/*
 * Holds LocationsStorage's location list, one per Settings.Table, default first.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Shop.Locations
{
    public class LocationsInfoList
    {
        public List<LocationsInfo> bgList;
    }
}
