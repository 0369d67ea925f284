using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNetRes;
using WPFCommonControls;

namespace SnagitCommonDotNet.Converters
{
   /// <summary>
   /// Converts an <see cref="EffectType"/> or <see cref="EffectSettings"/> to a its name or name and hotkey display string
   /// </summary>
   public class EffectToStringConverter : DependencyObject, IValueConverter, IMultiValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         return Convert(value, null, (parameter as bool?).GetValueOrDefault());
      }

      /// <summary>
      /// Converts an effect and possibly a hotkey to a display name for the given effect
      /// </summary>
      /// <param name="values">The values to convert.  The first item should be an <see cref="EffectType"/> or <see cref="EffectSettings"/>, followed
      /// by a nullable hotkey text string</param>
      /// <param name="targetType">The type to convert to</param>
      /// <param name="parameter">True if the title should have indicate the specific values of the effect, False otherwise.</param>
      /// <param name="culture">The culture to use for the conversion</param>
      /// <returns>The name of the effect</returns>
      public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) //each value is an effect type, hotkey text
      {
         return Convert(values[0], values[1] as string, (parameter as bool?).GetValueOrDefault());
      }

      /// <summary>
      /// Converts the views model to the quick-effect tooltip
      /// </summary>
      /// <param name="value">Value to convert</param>
      /// <param name="hotkeyText">Potional hotkey to user for this specific effect</param>
      /// <param name="useSpecificName">Set to true if you want to pass in an effect vm, set to false if you want to pass in the type</param>
      /// <returns>A string that matches the effects</returns>
      private object Convert(object value, string hotkeyText, bool useSpecificName)
      {
         if (value is EffectSettings effectVm)
         {
            if (!useSpecificName)
            {
               return EffectToGeneralTitle(effectVm.EffectType);
            }
            else
            {
               return EffectToSpecificTitle(effectVm);
            }
         }

         if (value is EffectType)
         {
            if (UseFullDescription)
            {
               return EffectToFullDescription((EffectType)value, hotkeyText);
            }

            return EffectToGeneralTitle((EffectType)value);
         }

         return null;
      }

      /// <summary>
      /// UseFullDescription is a dependency property that determines, if passed in an EffectType, whether or not to use the full 
      /// description of the effect, which includes the Tool Title, any hotkey shortcut, and the tool's description.
      /// </summary>
      public bool UseFullDescription
      {
         get => (bool)GetValue(UseFullDescriptionProperty);
         set => SetValue(UseFullDescriptionProperty, value);
      }

      /// <summary>
      /// <see cref="UseFullDescription"/>
      /// </summary>
      public static readonly DependencyProperty UseFullDescriptionProperty =
         DependencyProperty.Register(nameof(UseFullDescription), typeof(bool), typeof(EffectToStringConverter), new PropertyMetadata(false));

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }

      /// <summary>
      /// Creates a more generalized version of the effect
      /// </summary>
      /// <param name="effect">Effect to get name of</param>
      /// <returns>Name of effect</returns>
      private static string EffectToGeneralTitle(EffectType effect)
      {
         switch (effect)
         {
            case EffectType.EffectFilter: return Resources.FiltersButtonText;
            case EffectType.EffectBorder: return Resources.BorderButtonText;
            case EffectType.EffectShadow: return Resources.ShadowButtonText;
            case EffectType.EffectCaption: return Resources.CaptionText;
            case EffectType.EffectColorReplacement: return Resources.ColorReplacementButtonText;
            case EffectType.EffectScale: return Resources.ImageScaleText;
            case EffectType.EffectEdge: return Resources.EdgesButtonText;
            case EffectType.EffectTrim: return Resources.TrimText;
            case EffectType.EffectColorAdjustment: return Resources.ColorAdjustmentButtonText;
            case EffectType.EffectRotation: return Resources.RotateImage;
            case EffectType.EffectWatermark: return Resources.WatermarkButtonText;
            case EffectType.EffectImageResolution: return Resources.ImageResolutionText;
            case EffectType.EffectPageCurl: return Resources.PageCurlButtonText;
            case EffectType.EffectPerspectiveShear: return Resources.PerspectiveButtonText;
            case EffectType.EffectSpotlightMagnify: return Resources.SpotlightMagnifyButtonText;
            default: return Resources.ToolNone;
         }
      }

      /// <summary>
      /// Converts the given type (and hotkey) to the "full description" of the effect
      /// </summary>
      /// <param name="effect">The effect to get the description for</param>
      /// <param name="hotkeyText">Potional hotkey to user for this specific effect</param>
      /// <returns>The full description (name + hotkey + description)</returns>
      private static string EffectToFullDescription(EffectType effect, string hotkeyText)
      {
         return EffectToGeneralTitle(effect) + hotkeyText + Environment.NewLine + EffectToDescription(effect);
      }

      /// <summary>
      /// Returns the short description of the effect
      /// </summary>
      /// <param name="effect">Effect to get description for</param>
      /// <returns>Description of effect</returns>
      private static string EffectToDescription(EffectType effect)
      {
         switch (effect)
         {
            case EffectType.EffectFilter: return Resources.FiltersButtonTextDescription;
            case EffectType.EffectBorder: return Resources.BorderButtonTextDescription;
            case EffectType.EffectShadow: return Resources.ShadowButtonTextDescription;
            case EffectType.EffectCaption: return Resources.CaptionTextDescription;
            case EffectType.EffectColorReplacement: return Resources.ColorReplacementButtonTextDescription;
            case EffectType.EffectScale: return Resources.ImageScaleTextDescription;
            case EffectType.EffectEdge: return Resources.EdgesButtonTextDescription;
            case EffectType.EffectTrim: return Resources.TrimTextDescription;
            case EffectType.EffectColorAdjustment: return Resources.ColorAdjustmentButtonTextDescription;
            case EffectType.EffectRotation: return Resources.RotateImageDescription;
            case EffectType.EffectWatermark: return Resources.WatermarkButtonTextDescription;
            case EffectType.EffectImageResolution: return Resources.ImageResolutionTextDescription;
            case EffectType.EffectPageCurl: return Resources.PageCurlButtonTextDescription;
            case EffectType.EffectPerspectiveShear: return Resources.PerspectiveButtonTextDescription;
            case EffectType.EffectSpotlightMagnify: return Resources.SpotlightMagnifyButtonTextDescription;
            default: return Resources.ToolNone;
         }
      }

      /// <summary>
      /// If necessary, this function can be expanded to return effect names that are specific to the parameters of the effect.
      /// </summary>
      private static string EffectToSpecificTitle(EffectSettings effectVm)
      {
         switch (effectVm.EffectType)
         {
            case EffectType.EffectFilter:
               var filter = (EffectSettingsFilter)effectVm;
               switch (filter.CurrentFilterType)
               {
                  case FilterType.Monochrome:
                     return $"{Resources.MonochromeFilterText} {filter.Intensity}";
                  case FilterType.Grayscale:
                     return Resources.GrayscaleFilterText;
                  case FilterType.Invert:
                     return Resources.InvertFilterText;
               }

               break;
            case EffectType.EffectBorder:
               var border = (EffectSettingsBorder)effectVm;
               return string.Format(Resources.QuickEffectToolTipBorder, border.Width, border.MainColor.Red, border.MainColor.Green, border.MainColor.Blue, string.Empty);
            case EffectType.EffectScale:
               var scale = (EffectSettingsScale)effectVm;
               switch (scale.EffectScaleType)
               {
                  case ScaleType.PercentageScale: return $"{Resources.ImageScaleText}: {scale.ScalePercentageWidth}% x {scale.ScalePercentageHeight}%";
                  case ScaleType.ScaleToWidth: return $"{Resources.ImageScaleToWidthText}: {scale.TargetWidth}px";
                  case ScaleType.ScaleToHeight: return $"{Resources.ImageScaleToHeightText}: {scale.TargetHeight}px";
                  case ScaleType.ScaleToWidthHeight: return $"{Resources.ImageScaleText}: {scale.TargetWidth}px x {scale.TargetHeight}px";
               }

               break;
            case EffectType.EffectEdge:
               var edge = (EffectSettingsEdge)effectVm;
               string edgeType = string.Empty;
               switch (edge.Type)
               {
                  case EdgeType.Torn: edgeType = Resources.EdgeTypeTornText; break;
                  case EdgeType.Wave: edgeType = Resources.EdgeTypeWaveText; break;
                  case EdgeType.Saw: edgeType = Resources.EdgeTypeSawText; break;
                  case EdgeType.Sharktooth:edgeType = Resources.EdgeTypeSharktoothText; break;
                  case EdgeType.Fade:edgeType = Resources.EdgeTypeFadeText; break;
                  case EdgeType.Bevel:edgeType = Resources.EdgeTypeBevelText; break;
               }

               return string.Format(Resources.QuickEffectToolTipEdge, edgeType, edge.Size, string.Empty);
            case EffectType.EffectTrim:
               var trim = (EffectSettingsTrim)effectVm;
               if (trim.AutoTrim)
               {
                  return Resources.AutoTrimText;
               }
               else
               {
                  return $"{Resources.TrimText} {trim.Left}px, {trim.Top}px, {trim.Right}px, {trim.Bottom}px";
               }
            case EffectType.EffectRotation:
               var rotation = (EffectSettingsRotation)effectVm;
               return $"{Resources.RotateImage}: {rotation.Angle}°";
            case EffectType.EffectImageResolution:
               var resolution = (EffectSettingsImageResolution)effectVm;
               return $"{Resources.ImageResolutionText}: {resolution.Resolution} dpi";
            case EffectType.EffectPerspectiveShear:
               var perspectiveShear = (EffectSettingsPerspectiveShear)effectVm;
               return string.Format(perspectiveShear.Type == PerspectiveType.Shear ? Resources.QuickEffectToolTipShear : Resources.QuickEffectToolTipPerspective, perspectiveShear.Horizontal, perspectiveShear.Vertical, string.Empty);
            case EffectType.EffectShadow:
               var shadow = (EffectSettingsShadow)effectVm;
               return string.Format(Resources.QuickEffectToolTipShadow, GetDirectionString(shadow.Direction), shadow.Size, string.Empty);
            case EffectType.EffectPageCurl:
               var pageCurl = (EffectSettingsPageCurl)effectVm;
               return string.Format(Resources.QuickEffectToolTipPageCurl, GetDirectionString(pageCurl.Direction), pageCurl.Size, string.Empty);
         }

         return EffectToGeneralTitle(effectVm.EffectType);
      }

      /// <summary>
      /// Converts an enum direction to the UI string equivalent
      /// </summary>
      /// <param name="direction">The direction to convert</param>
      /// <returns>The string for the direction</returns>
      private static string GetDirectionString(Direction direction)
      {
         switch (direction)
         {
            case Direction.TopLeft: return Resources.DirectionTopLeft;
            case Direction.Top: return Resources.DirectionTop;
            case Direction.TopRight: return Resources.DirectionTopRight;
            case Direction.Left: return Resources.DirectionLeft;
            case Direction.Center: return Resources.DirectionCenter;
            case Direction.Right: return Resources.DirectionRight;
            case Direction.BottomLeft: return Resources.DirectionBottomLeft;
            case Direction.Bottom: return Resources.DirectionBottom;
            case Direction.BottomRight: return Resources.DirectionBottomRight;
         }

         return string.Empty;
      }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }
   }
}
