namespace Identity.Product.UI.ViewModel
{
    public sealed class Item
    {
        public string Name { get; set; }
    }
}
