/*
 * Contract for looking up a localized string by id, given a fallback value.
 */
namespace DynamicResources
{
    public interface IDynamicResourceResolver
    {
        string GetResource(string resourceId, string defaultValue);
    }
}
