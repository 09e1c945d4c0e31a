namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source for where the query results come from (local cache or network).
    /// <p>
    /// <c>ReadCacheOrNetwork</c> reads the results from the local cache and does a network
    /// request to fetch the latest data asynchronously. This is the recommended way to load data as
    /// it will return fast from cache and also updates the cache with the latest data once the
    /// network request returns.
    ///
    /// <c>ReadNetworkOnly</c> reads the results from the network only. This should not be used unless
    /// explicitly required as otherwise it misses the benefit of caching data.
    /// </p>
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Specifies that the local cache should be read, with a network request to refresh it.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Specifies that only network should be used when querying data.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
