namespace Assets.Scripts.Shop.Locations
{
    /// <summary>
    /// A location row of the shop page, bought or not.
    /// </summary>
    public class BaseBgVisualizer : ShopItemVisualizer<LocationsStorage, LocationsInfo>
    {
    }
}
