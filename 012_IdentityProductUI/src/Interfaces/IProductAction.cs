namespace Identity.Product.UI.Interfaces
{
    /// <summary>
    /// The product's user actions and trial management, as the view models call them
    /// </summary>
    public interface IProductAction : IUserAction, ITrialManager
    {
    }
}
