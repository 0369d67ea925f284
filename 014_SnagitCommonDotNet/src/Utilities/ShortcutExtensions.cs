using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using ObsaDex.Win32;

namespace SnagitCommonDotNet.Utilities
{
    public static class ShortcutExtensions
    {
        internal static void AddToken(this StringBuilder sb, string token)
        {
            if (sb.Length > 0)
            {
                sb.Append(Resources.CombineModifierAndKeyChar);
            }
            sb.Append(token);
        }

        internal static void AddKey(this StringBuilder sb, Key key)
        {
            // New windows developed string based on virtual key.
            if (key == Key.None) return;

            StringBuilder keyName = new StringBuilder(260);  //MAX_PATH 

            // Not sure these even occur.  But windows does not have a nice name.
            if (Whitelist.Shortcuts.ContainsKey(key) && !string.IsNullOrEmpty(Whitelist.Shortcuts[key]))
            {
                keyName.Append(Whitelist.Shortcuts[key]);
            }
            else
            {
                // GetKeyNameText maps virtual codes to english text, but works with scan codes, so you need to 
                // convert virtual to scan, and title case is standard gui behavior.
                // however, it returns 0 on failure so we can still fallback on using the default key name
                if (User32.GetKeyNameTextW((User32.MapVirtualKeyW((uint)KeyInterop.VirtualKeyFromKey(key), 0) << 16), keyName, 260) == 0)
                {
                    keyName.Clear();
                    keyName.Append(key.ToString());
                }
            }
            sb.AddToken(keyName.ToString());
        }

        internal static void AddModifier(this StringBuilder sb, ModifierKeys modifierKey)
        {
            switch (modifierKey)
            {
                case ModifierKeys.Control:
                    sb.AddToken(Resources.ModifierKeyControl);
                    break;
                case ModifierKeys.Alt:
                    sb.AddToken(Resources.ModifierKeyAlt);
                    break;
                case ModifierKeys.Shift:
                    sb.AddToken(Resources.ModifierKeyShift);
                    break;
                default:
                    // ToString doesn't give us what we want for this key, so we have to lookup the equivalent.
                    var converter = new KeysConverter();
                    sb.AddToken(converter.ConvertToString(null, CultureInfo.CurrentCulture, modifierKey));
                    break;
            }
        }

        /// <summary>
        /// Appends all active modifier keys to the provided StringBuilder.
        /// </summary>
        /// <param name="sb">The StringBuilder to append the modifiers to</param>
        /// <param name="activeModifierKeys">The currently active modifier keys</param>
        internal static void AddModifiers(this StringBuilder sb, ModifierKeys activeModifierKeys)
        {
            foreach (ModifierKeys activeModifierKey in Whitelist.Modifiers)
            {
                if ((activeModifierKeys & activeModifierKey) == activeModifierKey)
                {
                    sb.AddModifier(activeModifierKey);
                }
            }
        }
    }

    static class Whitelist
    {
        public static readonly Dictionary<Key, string> Shortcuts = new Dictionary<Key, string>
        {
            {Key.Snapshot, Resources.PrintScreenHotKeyText },
            {Key.A, null },
            {Key.B, null },
            {Key.C, null },
            {Key.D, null },
            {Key.E, null },
            {Key.F, null },
            {Key.G, null },
            {Key.H, null },
            {Key.I, null },
            {Key.J, null },
            {Key.K, null },
            {Key.L, null },
            {Key.M, null },
            {Key.N, null },
            {Key.O, null },
            {Key.P, null },
            {Key.Q, null },
            {Key.R, null },
            {Key.S, null },
            {Key.T, null },
            {Key.U, null },
            {Key.V, null },
            {Key.W, null },
            {Key.X, null },
            {Key.Y, null },
            {Key.Z, null },
            {Key.D0, null },
            {Key.D1, null },
            {Key.D2, null },
            {Key.D3, null },
            {Key.D4, null },
            {Key.D5, null },
            {Key.D6, null },
            {Key.D7, null },
            {Key.D8, null },
            {Key.D9, null },
            {Key.F1, null },
            {Key.F2, null },
            {Key.F3, null },
            {Key.F4, null },
            {Key.F5, null },
            {Key.F6, null },
            {Key.F7, null },
            {Key.F8, null },
            {Key.F9, null },
            {Key.F10, null },
            {Key.F11, null },
            {Key.F12, null },
            {Key.F13, null },
            {Key.F14, null },
            {Key.F15, null },
            {Key.F16, null },
            {Key.F17, null },
            {Key.F18, null },
            {Key.F19, null },
            {Key.F20, null },
            {Key.F21, null },
            {Key.F22, null },
            {Key.F23, null },
            {Key.F24, null },
            {Key.Insert,Resources.InsertHotKeyText },
            {Key.Delete,Resources.DeleteHotKeyText },
            {Key.Home,Resources.HomeHotKeyText },
            {Key.End,Resources.EndHotKeyText },
            {Key.Prior,Resources.PageUpHotKeyText },
            {Key.Next,Resources.PageDownHotKeyText },
            {Key.Divide,Resources.DivideHotKeyText },
            {Key.Multiply,null },
            {Key.Add,null },
            {Key.Subtract,null },
            {Key.OemMinus,Resources.MinusHotKeyText },
            {Key.OemPlus,Resources.PlusHotKeyText },
            // There are more of the keys that we need support for, but for now we are going to just allow keys that
            // will work globally
        };

        /// <summary>
        /// Valid ModifierKeys in the order to display them
        /// </summary>
        public static readonly ModifierKeys[] Modifiers = {
                                                              ModifierKeys.Control,
                                                              ModifierKeys.Alt,
                                                              ModifierKeys.Shift
                                                          };
    }

}
