/*
 * A mallet entry with its id, sprite path and coin price.
 */
namespace Assets.Scripts.Shop.Bits
{
    public class BitsInfo : ShopItemInfo
    {
        public BitsInfo(int id, string path, int price) : base(id, path, price)
        {
        }
    }
}
