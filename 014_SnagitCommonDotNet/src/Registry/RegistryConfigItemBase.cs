/*
 * Shared registry access for config items. It finds an item's ConfigItemAttribute by reflection,
 * picks the registry view that matches the process bitness, and calls the key wrapper to read,
 * write or test a key. Reads and writes catch every exception, so callers see only the fallback
 * value or a silent no-op.
 */
namespace SnagitCommonDotNet.Registry
{
    using System;
    using System.Linq;
    using System.ComponentModel;
    using System.Reflection;
    using Microsoft.Win32;

    public abstract class RegistryConfigItemBase
    {
        private readonly IRegistryKeyWrapper _keyWrapper;

        protected RegistryConfigItemBase(IRegistryKeyWrapper keyWrapper)
        {
            _keyWrapper = keyWrapper;
        }

        /// <summary>
        /// A null attribute or any exception yields fallbackValue. When the value is absent, the
        /// wrapper hands back the attribute's DefaultValue, which then has to cast to T as well.
        /// </summary>
        protected T GetValue<T>(ConfigItemAttribute itemAttr, T fallbackValue)
        {
            try
            {
                if(itemAttr != null)
                {
                    // Passing the view explicitly is required by OpenBaseKey; matching it to
                    // process bitness gives the view the process would use by default.
                    var view = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;
                    var result = _keyWrapper.GetValue(
                        itemAttr.KeyRoot,
                        view,
                        itemAttr.KeyPath,
                        itemAttr.KeyName,
                        itemAttr.DefaultValue
                    );

                    // DWORD-backed bool settings come back as int, e.g. a stored 1 becomes true
                    // and 0 becomes false. A null result makes GetType throw, which lands in the
                    // catch and returns the fallback.
                    if (typeof(T) == typeof(bool) &&
                        result.GetType() != typeof(bool) &&
                        itemAttr.ValueType == RegistryValueKind.DWord)
                    {
                        // The (int) unbox needs the object to be exactly a boxed int; anything
                        // else throws and yields the fallback.
                        return (T)(object)Convert.ToBoolean((int)result);
                    }

                    // Direct cast: the registry object must already be of type T, e.g. a boxed int
                    // for an IntItem or a string for a StringItem.
                    return (T)result;
                }
            }
            catch(Exception)
            {
                // Jump to the return result at the end if something catastrophic happened.
            }

            return fallbackValue;
        }

        protected void SetValue(ConfigItemAttribute itemAttr, object value)
        {
            try
            {
                // ReadOnly items and items without an attribute are skipped with no signal to the
                // caller.
                if (itemAttr != null && !itemAttr.ReadOnly)
                {
                    var view = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;
                    _keyWrapper.SetValue(
                        itemAttr.KeyRoot,
                        view,
                        itemAttr.KeyPath,
                        itemAttr.KeyName,
                        value,
                        itemAttr.ValueType
                    );
                }
            }
            catch(Exception)
            {
                // Catch-all
            }
        }

        /// <summary>
        /// Resolves the path from the enum member's Description attribute, maps HKCU to the
        /// current-user hive and every other root to local machine, then checks only that the
        /// subkey can be opened.
        /// </summary>
        protected bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            var type = keyPath.GetType();
            var field = type.GetField(keyPath.ToString());
            var attrs = field.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            var path = attrs.Length > 0 ? attrs[0].Description : string.Empty;

            var hive = keyRoot == RegistryKeyRoot.HKCU ? RegistryHive.CurrentUser : RegistryHive.LocalMachine;
            var view = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;

            return _keyWrapper.KeyExists(hive, view, path);
        }

        protected ConfigItemAttribute GetConfigItemAttribute<T>(T item)
        {
            // Looks up the enum member named by the value's ToString; a value that is not a single
            // named member, e.g. a cast integer or a flags combination, matches no member and
            // gives null.
            var memInfos = item.GetType().GetMember(item.ToString());
            if(memInfos.Any())
            {
                var attrs = memInfos[0].GetCustomAttributes(typeof(ConfigItemAttribute), false);
                if(attrs.Any())
                {
                    return attrs[0] as ConfigItemAttribute;
                }
            }

            return null;
        }
    }
}
