#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFCommonControls;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary> Provides a factory to create default EffectSettings. </summary>
	/// <remarks>
	/// Automatically sets the settings to default
	/// values made available by the parameterless
	/// constructors.
	/// </remarks>
	public static class DefaultEffectSettings
	{
		#region Methods
		private static readonly Dictionary<EffectType, EffectSettings> EffectTypeToEffectSettingsMap;

		static DefaultEffectSettings()
		{
			EffectTypeToEffectSettingsMap = new Dictionary<EffectType, EffectSettings>();
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectNone, new EffectSettings());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectFilter,                new EffectSettingsFilter());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectBorder,                new EffectSettingsBorder());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectShadow,                new EffectSettingsShadow());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectCaption,               new EffectSettingsCaption());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectColorReplacement,      new EffectSettingsColorReplacement());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectScale,                 new EffectSettingsScale());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectEdge,                  new EffectSettingsEdge { Directions = new ObservableCollection<Direction> { Direction.Left, Direction.Right } });
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectTrim,                  new EffectSettingsTrim());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectColorAdjustment,       new EffectSettingsColorAdjustment());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectRotation,              new EffectSettingsRotation());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectWatermark,             new EffectSettingsWatermark());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectSpotlightMagnify,      new EffectSettingsSpotlightMagnify());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectPageCurl,              new EffectSettingsPageCurl());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectPerspectiveShear,      new EffectSettingsPerspectiveShear());
			EffectTypeToEffectSettingsMap.Add(EffectType.EffectImageResolution,       new EffectSettingsImageResolution());
		}

		/// <summary>Construct an effect settings based on effect type passed in.</summary>
		/// <param name="effectType"> The effect type. </param>
		/// <returns> A copy of the default settings for the effect type. </returns>
		public static EffectSettings FromType(EffectType effectType)
		{
			return EffectTypeToEffectSettingsMap[effectType].Clone();
		}
		#endregion
	}
}
