namespace GooglePlayGames.BasicApi
{

    ///<summary>
    /// Describes from where data can be retrieved.
    ///</summary>
    public enum DataSource
    {
        ///<summary>
        /// Read data from the cache when available and fall back to
        /// the network when not.
        ///</summary>
        ReadCacheOrNetwork = 0,

        ///<summary>
        /// Bypass the cache and pull a fresh copy of the data from
        /// the network.  This will consume additional data usage.
        ///</summary>
        ReadNetworkOnly = 1,
    }
}
