namespace Assets.Scripts.Shop.Pucks
{
    /// <summary>
    /// A puck row of the shop page, bought or not.
    /// </summary>
    public class BasePuckVisualizer : ShopItemVisualizer<PuckStorage, PuckInfo>
    {
    }
}
