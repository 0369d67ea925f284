/*
 * Contract for reading and changing which ServerEnvironment (Dev, Stage or Live) is current;
 * implementations choose where that choice is kept.
 */
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.CyroTro
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Interfaces needed here.")]
    public interface IServerEnvironmentManager
    {
        ServerEnvironment GetServerEnvironment();
        void SetServerEnvironment(ServerEnvironment serverEnvironment);
    }
}
