using Identity.Product.UI.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    public sealed class ProductViewModel : ViewModelBase
    {
        private string _productName;

        public ProductViewModel(IProductAction callback)
        {
        }

        public string ProductName
        {
            get { return _productName; }
            set { SetProperty(ref _productName, value, nameof(ProductName)); }
        }
    }
}
