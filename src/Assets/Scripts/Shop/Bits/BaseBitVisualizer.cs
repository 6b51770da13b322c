namespace Assets.Scripts.Shop.Bits
{
    /// <summary>
    /// A mallet row of the shop page, bought or not.
    /// </summary>
    public class BaseBitVisualizer : ShopItemVisualizer<BitsStorage, BitsInfo>
    {
    }
}
