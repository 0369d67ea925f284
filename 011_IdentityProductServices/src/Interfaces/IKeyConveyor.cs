using System.Threading.Tasks;

namespace Identity.Product.Services.Interfaces
{
    public interface IKeyConveyor
    {
        Task<string> RetrieveKeyAsync();
    }
}
