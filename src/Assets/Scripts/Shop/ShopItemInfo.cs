namespace Assets.Scripts.Shop
{
    /// <summary>
    /// One shop item: its id, the Resources path of its sprite and its price in coins.
    /// </summary>
    public class ShopItemInfo
    {
        public int Id { get; private set; }
        public string Path { get; private set; }
        public int Price { get; private set; }

        public ShopItemInfo(int id, string path, int price)
        {
            Id = id;
            Path = path;
            Price = price;
        }
    }
}
