/*
 * Contract for activating a built-in output chosen by its string id.
 */
namespace SnagitCommonDotNet.Outputs
{
    public interface IBuiltInOutputHandler
    {
        void ActivateBuiltInOutput(string id);
    }
}
