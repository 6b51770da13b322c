/*
 * A location entry with its id, sprite path and coin price.
 */
namespace Assets.Scripts.Shop.Locations
{
    public class LocationsInfo : ShopItemInfo
    {
        public LocationsInfo(int id, string path, int price) : base(id, path, price)
        {
        }
    }
}
