/*
 * Registry-backed IRegistryConfig: each item enum value is mapped to its ConfigItemAttribute, and
 * the base class reads or writes the registry value that attribute describes. Reads fall back to
 * false, empty string or 0 when the item has no attribute or the access throws, and writes fail
 * silently.
 */
namespace SnagitCommonDotNet.Registry
{
    public class RegistryConfigImpl : RegistryConfigItemBase, IRegistryConfig
    {
        /// <summary>
        /// Uses the real registry wrapper; the other constructor accepts any IRegistryKeyWrapper.
        /// </summary>
        public RegistryConfigImpl() : this(new RegistryKeyWrapper())
        {
        }

        public RegistryConfigImpl(IRegistryKeyWrapper keyWrapper) : base(keyWrapper)
        {
        }

        public bool GetValue(BoolItem item)
        {
            var attr = GetConfigItemAttribute(item);
            return GetValue(attr, false);
        }

        public string GetValue(StringItem item)
        {
            var attr = GetConfigItemAttribute(item);
            return GetValue(attr, string.Empty);
        }

        public int GetValue(IntItem item)
        {
            var attr = GetConfigItemAttribute(item);
            return GetValue(attr, 0);
        }

        public void SetValue(BoolItem item, bool value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }

        public void SetValue(IntItem item, int value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }

        public void SetValue(StringItem item, string value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }

        /// <summary>
        /// Forwards explicitly so the protected base method satisfies the public interface member.
        /// </summary>
        public bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            return base.KeyExists(keyPath, keyRoot);
        }
    }
}
