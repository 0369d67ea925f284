using System;
using System.Globalization;
using Microsoft.Win32;

namespace ObsaDex.Win32
{
	public class RegistryHelper
	{
		public static object GetValue(RegistryKey key, string name, object defaultValue)
		{
			// A null key is treated as a missing value, so callers may pass the result of a failed
			// OpenSubKey straight in.
			if (key == null)
			{
				return defaultValue;
			}

			var value = key.GetValue(name, defaultValue);
			return value ?? defaultValue;
		}

		public static void SetValue(RegistryKey key, string name, object value)
		{
			key.SetValue(name, value);
		}

		public static double GetDoubleValue(RegistryKey key, string name, double defaultValue)
		{
			try
			{
				// Values written by SetDoubleValue are invariant-culture strings, so they must be
				// parsed with the same culture; "1.5" would misparse under a comma-decimal locale.
				return Convert.ToDouble(GetValue(key, name, defaultValue), CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		public static int GetIntValue(RegistryKey key, string name, int defaultValue)
		{
			try
			{
				// Only a boxed int unboxes here; a string or QWORD value throws and falls back to
				// the default.
				return (int)GetValue(key, name, defaultValue);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		public static void SetDoubleValue(RegistryKey key, string name, double value)
		{
			key.SetValue(name, value.ToString(CultureInfo.InvariantCulture), RegistryValueKind.String);
		}

		public static void SetIntValue(RegistryKey key, string name, int value)
		{
			key.SetValue(name, value, RegistryValueKind.DWord);
		}
	}
}
