/*
 * Reads plugin metadata from DLL files with Mono.Cecil, which inspects them without loading them.
 * Its methods find the plugin id, the architecture version, and the DLL holding the plugin type.
 * In each case the DLLs are scanned in order and the first match wins; when there is no match,
 * InvalidPluginException is thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs.Utilities
{
	internal class PluginMetadataReader
	{
		public PluginMetadataReader(string outputDirectory)
		{
			// Only DLLs directly in the folder are read; subfolders are ignored.
			_dlls = Directory.GetFiles(outputDirectory, "*.dll", SearchOption.TopDirectoryOnly);
		}

		public PluginMetadataReader(IEnumerable<string> filePaths)
		{
			// The suffix test is case-sensitive, so a path ending in ".DLL" is left out.
			_dlls = filePaths.Where(filePath => filePath.EndsWith(".dll")).ToArray();
		}

		public void VerifyPluginPackage()
		{
			Version pluginArchitectureVersion = GetPluginArchitectureVersion();
			var utils = DependencyContainer.Resolve<IGalsaNex>();
			if (!utils.SnagitCanUseThisArchitectureVersion(pluginArchitectureVersion, out bool needsToUpdateSnagit))
			{
				// The exception carries the needsToUpdateSnagit flag from the check, so the caller
				// can tell which side is too old.
				throw new IncompatiblePluginException(needsToUpdateSnagit);
			}
		}

		public string GetPluginId()
		{
			foreach (string dll in _dlls)
			{
				string output = GetAttributeConstructorParameterIfExists(dll, typeof(PluginMetadataAttribute), 0);
				if (!string.IsNullOrEmpty(output))
				{
					return output;
				}
			}
			throw new InvalidPluginException();
		}

		private Version GetPluginArchitectureVersion()
		{
			foreach (string dll in _dlls)
			{
				string output = GetAttributeConstructorParameterIfExists(dll, typeof(FeatureMetadataAttribute), 0);
				// A value that is present but cannot be parsed as a Version does not count as a
				// match, and the scan moves on to the next DLL.
				if (!string.IsNullOrEmpty(output) && Version.TryParse(output, out var version))
				{
					return version;
				}
			}
			throw new InvalidPluginException();
		}

		public string GetMainPluginDllPath()
		{
			foreach (string dll in _dlls)
			{
				using (var assembly = AssemblyDefinition.ReadAssembly(dll))
				{
					if (assembly?.MainModule == null)
					{
						continue;
					}

					var types = assembly?.MainModule?.GetTypes();
					foreach (TypeDefinition type in types)
					{
						// Only the direct base type's simple name is compared. Namespaces are
						// ignored, and types deriving from ObsaDexPlugin indirectly are not found.
						if (type?.BaseType?.Name == typeof(ObsaDexPlugin).Name)
						{
							return dll;
						}
					}
				}
			}
			throw new InvalidPluginException();
		}

		private static string GetAttributeConstructorParameterIfExists(
			string filePath,
			Type attributeType,
			int parameterConstructorIdx)
		{
			using (var assembly = AssemblyDefinition.ReadAssembly(filePath))
			{
				if (assembly?.MainModule == null)
				{
					return string.Empty;
				}
				var types = assembly?.MainModule?.GetTypes();
				foreach (TypeDefinition type in types)
				{
					// The method returns at the first attribute of the right type in a DLL, even
					// if its argument is empty. Later types in the same DLL are not checked; the
					// caller then moves on to the next DLL.
					foreach (CustomAttribute attr in type.CustomAttributes)
					{
						if (attr?.AttributeType?.FullName != attributeType.FullName)
						{
							continue;
						}

						try
						{
							return (string)attr?.ConstructorArguments[parameterConstructorIdx].Value;
						}
						catch (ArgumentOutOfRangeException)
						{
							//We should return empty and move on to other dlls.
							return string.Empty;
						}
					}
				}
			}
			return string.Empty;
		}
		private readonly string[] _dlls;
	}
}
