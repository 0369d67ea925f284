namespace Identity.Product.Services.Interfaces
{
    public enum ServerEnum
    {
        Development,
        Live,
        Stage
    }
}
