/*
 * Contract for reading the stored resource collection and replacing it as a whole.
 */
namespace DynamicResources
{
    public interface IResourceRepository
    {
        ResourceCollection ReadResources();
        void WriteResources(ResourceCollection resources);
    }
}
