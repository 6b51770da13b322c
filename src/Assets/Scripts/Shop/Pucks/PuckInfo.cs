/*
 * A puck entry with its id, sprite path and coin price.
 */
namespace Assets.Scripts.Shop.Pucks
{
    public class PuckInfo : ShopItemInfo
    {
        public PuckInfo(int id, string path, int price) : base(id, path, price)
        {
        }
    }
}
