namespace Assets.Scripts.AppOffer
{
    /// <summary>
    /// One offered app from the offer list: its name, icon address and store url.
    /// </summary>
    public class AppInfo
    {
        public string Name { get; private set; }
        public string Icon { get; private set; }
        public string Url { get; private set; }

        public AppInfo(string name, string icon, string url)
        {
            Name = name;
            Icon = icon;
            Url = url;
        }
    }
}
