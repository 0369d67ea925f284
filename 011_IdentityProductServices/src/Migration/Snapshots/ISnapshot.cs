namespace Identity.Product.Services.Migration.Snapshots
{
    using Model;

    interface ISnapshot
    {
        void Execute(string cacheFilename, UserProfile profile);
    }
}
