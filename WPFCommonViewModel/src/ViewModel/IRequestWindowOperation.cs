namespace WPFCommonViewModel.ViewModel
{
    public interface IRequestWindowOperation
    {
    }
}
