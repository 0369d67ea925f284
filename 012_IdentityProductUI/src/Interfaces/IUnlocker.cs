namespace Identity.Product.UI.Interfaces
{
    public interface IUnlocker
    {
        /// <summary>
        /// Causes the product to attempt to unlock with the specified key.
        /// </summary>
        /// <param name="key">Product key to use</param>
        /// <param name="unlockContext">The context of this unlock attempt so that AnalyticsUpdater can keep track of information about where, and which product, was unlocked</param>
        /// <returns>true on success, false on failure</returns>
        bool UnlockThreadSafe(string key, UnlockContext unlockContext);
    }
}
