/*
 * Converts image effect settings between managed view-model objects in
 * SnagitCommonDotNet.EffectVms and native structs from GeneratedClasses, in both directions,
 * through raw pointers. For managed to native, each ehc overload allocates one struct with @new,
 * passes it to a three-letter setup call, and has the matching ehd overload copy the managed
 * fields in; it returns null for a null source or a failed allocation. For native to managed, each
 * ehe overload turns a null pointer into null and otherwise fills a new object through the
 * matching ehf overload, which also fills an existing object. Nested settings and colours are
 * converted by calling the overload for their own type. Enums are cast by numeric value, so both
 * sides' enum types must keep the same underlying numbers.
 */
using GeneratedClasses;
using SnagitCommonInterop;
using WPFCommonControls;
using System;
using System.Windows.Media.Imaging;

namespace SnagitCommonInterop
{
    static partial class Module1
    {
        #region PerspectiveShear

        internal static unsafe CEffectSettingsPerspectiveShear* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear source)
        {
            if (source == null)
            {
                return null;
            }

            // Starts as null, so if @new throws, the finally block sees a null pointer rather than
            // an unassigned one.
            CEffectSettingsPerspectiveShear* dest = null;
            // Stays false until the block has either been handed on or found to be null. The
            // finally block reads this flag to decide whether it frees dest.
            bool returnValue = false;

            try
            {
                // The byte count comes from the unmanaged struct size. The same expression is
                // passed to delete below, so the allocate and free sizes always agree.
                dest = (CEffectSettingsPerspectiveShear*)@new(((uint)sizeof(CEffectSettingsPerspectiveShear)));
                if (dest != null)
                {
                    // Only the pointer that ckg returns goes on to ehd and back to the caller;
                    // dest itself is kept only so the finally block can free it.
                    CEffectSettingsPerspectiveShear* temp = ckg(dest);
                    // The flag is set before ehd runs. From here on, the finally block never frees
                    // the block, whatever ehd does.
                    returnValue = true;
                    return ehd(source, temp);
                }

                // @new returned null, so there is nothing to free; the flag is set so the finally
                // block skips delete, and the caller gets null.
                returnValue = true;
                return null;
            }
            finally
            {
                // The flag is still false only when an exception escaped from @new or from ckg. In
                // that case the freshly allocated block, or a null dest if @new itself threw, is
                // passed to delete before the exception goes on.
                if (!returnValue)
                {
                    // Called with the same size as the allocation above.
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsPerspectiveShear))));
                }
            }
        }

        /// <summary>
        /// Native-to-managed entry: a null pointer gives null. Otherwise a new managed object is
        /// created and filled by ehf below, so callers always get either null or a complete object.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear ehe(CEffectSettingsPerspectiveShear* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear());
        }

        /// <summary>
        /// Fills an existing managed object from the native struct and returns that same object. A
        /// null source leaves dest untouched and returns it as is, which differs from ehe, which
        /// returns null.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear ehf(CEffectSettingsPerspectiveShear* source, SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear dest)
        {
            if (source == null)
            {
                return dest;
            }

            // The enum is converted by its integer value. If source->Type holds 1, dest.Type
            // becomes the managed PerspectiveType member whose value is 1, whatever its name.
            dest.Type = ((SnagitCommonDotNet.EffectVms.PerspectiveType)(source->Type));
            dest.Horizontal = ((double)(source->Horizontal));
            dest.Vertical = ((double)(source->Vertical));

            // A nested border pointer is converted only when it is non-null. A null pointer sets
            // dest.Border to null, replacing any border the passed-in object already had, rather
            // than keeping it.
            SnagitCommonDotNet.EffectVms.EffectSettingsBorder csharp_dest_Border;
            GeneratedClasses.CEffectSettingsBorder* mangledBorder = source->Border;
            if (mangledBorder == null)
            {
                csharp_dest_Border = null;
            }
            else
            {
                // Uses the Border overload of ehf in this file, which in turn converts the
                // border's three colours.
                csharp_dest_Border = ehf(mangledBorder, new SnagitCommonDotNet.EffectVms.EffectSettingsBorder());
            }

            dest.Border = csharp_dest_Border;

            // Same null handling as the border: a null native shadow clears dest.Shadow, and a
            // non-null one becomes a new managed object filled by the Shadow overload of ehf
            // further down.
            SnagitCommonDotNet.EffectVms.EffectSettingsShadow csharp_dest_Shadow;
            GeneratedClasses.CEffectSettingsShadow* mangledShadow = source->Shadow;
            if (mangledShadow == null)
            {
                csharp_dest_Shadow = null;
            }
            else
            {
                csharp_dest_Shadow = ehf(mangledShadow, new SnagitCommonDotNet.EffectVms.EffectSettingsShadow());
            }

            dest.Shadow = csharp_dest_Shadow;

            return dest;
        }

        #endregion
        #region SpotlightMagnify

        internal static unsafe CEffectSettingsSpotlightMagnify* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsSpotlightMagnify* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsSpotlightMagnify*)@new(((uint)sizeof(CEffectSettingsSpotlightMagnify)));
                if (dest != null)
                {
                    // The pointer from ckk, not dest, is what ehd fills and what the caller
                    // receives.
                    CEffectSettingsSpotlightMagnify* temp = ckk(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsSpotlightMagnify))));
                }
            }
        }

        /// <summary>
        /// Copies managed values into an already set-up native struct and returns the same pointer.
        /// A null source writes nothing and returns dest unchanged.
        /// </summary>
        internal static unsafe CEffectSettingsSpotlightMagnify* ehd(SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify source, CEffectSettingsSpotlightMagnify* dest)
        {
            if (source == null)
            {
                return dest;
            }

            // Scalar fields are copied one for one; the doubles and bools keep their values.
            dest->Magnification = ((double)(source.Magnification));
            dest->Dim = ((double)(source.Dim));
            dest->Blur = ((double)(source.Blur));
            dest->HasDropShadow = ((bool)(source.HasDropShadow));
            dest->ResizeCanvas = ((bool)(source.ResizeCanvas));
            dest->HorizontalOffset = ((double)(source.HorizontalOffset));
            dest->VerticalOffset = ((double)(source.VerticalOffset));
            // The shared header in Base is written here too, so the native struct carries the
            // effect type and the two assertion flags from the managed object. The effect type
            // crosses between the two EffectType enums by numeric value.
            dest->Base.EffectType = ((GeneratedClasses.EffectType)(source.EffectType));
            dest->Base.UseAssertMessages = ((bool)(source.UseAssertMessages));
            dest->Base.ThrowOnInvalidPropertyName = ((bool)(source.ThrowOnInvalidPropertyName));
            return dest;
        }

        /// <summary>
        /// A null pointer gives null; otherwise a new managed object is filled by the ehf overload
        /// below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify ehe(CEffectSettingsSpotlightMagnify* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify());
        }

        /// <summary>
        /// Only the seven magnify fields are read back. The Base header fields written by ehd are
        /// not copied into dest in this direction, so they keep whatever value dest already has.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify ehf(CEffectSettingsSpotlightMagnify* source, SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest.Magnification = ((double)(source->Magnification));
            dest.Dim = ((double)(source->Dim));
            dest.Blur = ((double)(source->Blur));
            dest.HasDropShadow = ((bool)(source->HasDropShadow));
            dest.ResizeCanvas = ((bool)(source->ResizeCanvas));
            dest.HorizontalOffset = ((double)(source->HorizontalOffset));
            dest.VerticalOffset = ((double)(source->VerticalOffset));
            return dest;
        }

        #endregion
        #region Border

        /// <summary>
        /// Managed-to-native entry for border settings. It has the same null, allocation and
        /// cleanup rules as the other ehc overloads, with cko as the setup call.
        /// </summary>
        internal static unsafe CEffectSettingsBorder* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsBorder source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsBorder* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsBorder*)@new(((uint)sizeof(CEffectSettingsBorder)));
                if (dest != null)
                {
                    CEffectSettingsBorder* temp = cko(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsBorder))));
                }
            }
        }

        /// <summary>
        /// Null in, null out; otherwise a new managed border is filled by the ehf overload below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsBorder ehe(CEffectSettingsBorder* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsBorder());
        }

        /// <summary>
        /// Also serves the perspective-shear conversion for its nested border. A null source
        /// returns dest unchanged.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsBorder ehf(CEffectSettingsBorder* source, SnagitCommonDotNet.EffectVms.EffectSettingsBorder dest)
        {
            if (source == null)
            {
                return dest;
            }

            // The two flags are copied before the colours; each colour below is handled on its
            // own, so one null colour does not affect the others.
            dest.Is3DBorder = ((bool)(source->Is3DBorder));
            dest.IncreaseImageSize = ((bool)(source->IncreaseImageSize));

            // Main colour: a null native pointer sets the managed colour to null; otherwise it
            // becomes a new InteropColor filled by the InteropColor overload of ehf.
            SnagitCommonDotNet.InteropColor csharp_dest_MainColor;
            GeneratedClasses.CInteropColor* mangledMainColor = source->MainColor;
            if (mangledMainColor == null)
            {
                csharp_dest_MainColor = null;
            }
            else
            {
                csharp_dest_MainColor = ehf(mangledMainColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.MainColor = csharp_dest_MainColor;

            // Highlight colour, with the same null-to-null rule as the main colour.
            SnagitCommonDotNet.InteropColor csharp_dest_HighlightColor;
            GeneratedClasses.CInteropColor* mangledHighlightColor = source->HighlightColor;
            if (mangledHighlightColor == null)
            {
                csharp_dest_HighlightColor = null;
            }
            else
            {
                csharp_dest_HighlightColor = ehf(mangledHighlightColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.HighlightColor = csharp_dest_HighlightColor;

            // Shadow colour, with the same null-to-null rule.
            SnagitCommonDotNet.InteropColor csharp_dest_ShadowColor;
            GeneratedClasses.CInteropColor* mangledShadowColor = source->ShadowColor;
            if (mangledShadowColor == null)
            {
                csharp_dest_ShadowColor = null;
            }
            else
            {
                csharp_dest_ShadowColor = ehf(mangledShadowColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.ShadowColor = csharp_dest_ShadowColor;
            // Widths are copied as doubles after the colours.
            dest.Width = ((double)(source->Width));
            dest.ShadowWidth = ((double)(source->ShadowWidth));
            return dest;
        }

        #endregion
        #region Caption

        /// <summary>
        /// Managed-to-native entry for caption settings, using the same steps with cks as the setup
        /// call.
        /// </summary>
        internal static unsafe CEffectSettingsCaption* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsCaption source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsCaption* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsCaption*)@new(((uint)sizeof(CEffectSettingsCaption)));
                if (dest != null)
                {
                    CEffectSettingsCaption* temp = cks(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsCaption))));
                }
            }
        }

        /// <summary>
        /// Null in, null out; otherwise a new managed caption object is filled by ehf below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsCaption ehe(CEffectSettingsCaption* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsCaption());
        }

        /// <summary>
        /// Copies flags, format strings, the time/date order and the nested image-caption options.
        /// A null source returns dest unchanged.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsCaption ehf(CEffectSettingsCaption* source, SnagitCommonDotNet.EffectVms.EffectSettingsCaption dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest.IncludeUserName = ((bool)(source->IncludeUserName));
            dest.IncludeComputerName = ((bool)(source->IncludeComputerName));
            dest.IncludeUserComment = ((bool)(source->IncludeUserComment));
            dest.PromptForUserComment = ((bool)(source->PromptForUserComment));
            dest.IncludeTimeDate = ((bool)(source->IncludeTimeDate));
            dest.PrintAtBottom = ((bool)(source->PrintAtBottom));
            // The format fields are embedded in the struct rather than held as pointers, so dit is
            // given each field's address, and its result is stored on the managed object.
            dest.TimeFormat = dit(&source->TimeFormat);
            dest.DateFormat = dit(&source->DateFormat);
            dest.CustomTimeFormat = dit(&source->CustomTimeFormat);
            dest.CustomDateFormat = dit(&source->CustomDateFormat);
            // The order enum is cast by numeric value into TimeStampOrder.
            dest.DateTimeOrder = ((SnagitCommonDotNet.EffectVms.TimeStampOrder)(source->DateTimeOrder));

            SnagitCommonDotNet.EffectVms.CaptionOptions csharp_dest_ImageCaption;
            // A null image-caption pointer clears dest.ImageCaption; otherwise the CaptionOptions
            // overload of ehf just below builds it.
            GeneratedClasses.CCaptionOptions* mangledImageCaption = source->ImageCaption;
            if (mangledImageCaption == null)
            {
                csharp_dest_ImageCaption = null;
            }
            else
            {
                csharp_dest_ImageCaption = ehf(mangledImageCaption, new SnagitCommonDotNet.EffectVms.CaptionOptions());
            }

            dest.ImageCaption = csharp_dest_ImageCaption;
            // The application and OS flags are copied last; they are independent of the nested
            // options above.
            dest.IncludeAppName = ((bool)(source->IncludeAppName));
            dest.IncludeAppVersion = ((bool)(source->IncludeAppVersion));
            dest.IncludeOsVersion = ((bool)(source->IncludeOsVersion));
            return dest;
        }

        /// <summary>
        /// Managed-to-native entry for caption options, using the same allocation and cleanup rules
        /// with ckw as the setup call.
        /// </summary>
        internal static unsafe CCaptionOptions* ehc(SnagitCommonDotNet.EffectVms.CaptionOptions source)
        {
            if (source == null)
            {
                return null;
            }

            CCaptionOptions* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CCaptionOptions*)@new(((uint)sizeof(CCaptionOptions)));
                if (dest != null)
                {
                    CCaptionOptions* temp = ckw(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CCaptionOptions))));
                }
            }
        }

        /// <summary>
        /// Null in, null out; otherwise a new CaptionOptions is filled by ehf below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.CaptionOptions ehe(CCaptionOptions* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.CaptionOptions());
        }

        /// <summary>
        /// Also serves the Caption conversion above. It copies one flag, five independently
        /// nullable colours, five integer font fields and two strings; a null source returns dest
        /// unchanged.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.CaptionOptions ehf(CCaptionOptions* source, SnagitCommonDotNet.EffectVms.CaptionOptions dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest.HasBorder = ((bool)(source->HasBorder));

            // Border colour; a null pointer gives a null managed colour and replaces any existing
            // one on dest.
            SnagitCommonDotNet.InteropColor csharp_dest_BorderColor;
            GeneratedClasses.CInteropColor* mangledBorderColor = source->BorderColor;
            if (mangledBorderColor == null)
            {
                csharp_dest_BorderColor = null;
            }
            else
            {
                csharp_dest_BorderColor = ehf(mangledBorderColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.BorderColor = csharp_dest_BorderColor;

            // Text colour, with the same null-to-null rule.
            SnagitCommonDotNet.InteropColor csharp_dest_TextColor;
            GeneratedClasses.CInteropColor* mangledTextColor = source->TextColor;
            if (mangledTextColor == null)
            {
                csharp_dest_TextColor = null;
            }
            else
            {
                csharp_dest_TextColor = ehf(mangledTextColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.TextColor = csharp_dest_TextColor;

            // Background colour, with the same null-to-null rule.
            SnagitCommonDotNet.InteropColor csharp_dest_BackgroundColor;
            GeneratedClasses.CInteropColor* mangledBackgroundColor = source->BackgroundColor;
            if (mangledBackgroundColor == null)
            {
                csharp_dest_BackgroundColor = null;
            }
            else
            {
                csharp_dest_BackgroundColor = ehf(mangledBackgroundColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.BackgroundColor = csharp_dest_BackgroundColor;

            // Shadow colour, with the same null-to-null rule.
            SnagitCommonDotNet.InteropColor csharp_dest_ShadowColor;
            GeneratedClasses.CInteropColor* mangledShadowColor = source->ShadowColor;
            if (mangledShadowColor == null)
            {
                csharp_dest_ShadowColor = null;
            }
            else
            {
                csharp_dest_ShadowColor = ehf(mangledShadowColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.ShadowColor = csharp_dest_ShadowColor;

            // Outline colour, with the same null-to-null rule.
            SnagitCommonDotNet.InteropColor csharp_dest_OutlineColor;
            GeneratedClasses.CInteropColor* mangledOutlineColor = source->OutlineColor;
            if (mangledOutlineColor == null)
            {
                csharp_dest_OutlineColor = null;
            }
            else
            {
                csharp_dest_OutlineColor = ehf(mangledOutlineColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.OutlineColor = csharp_dest_OutlineColor;
            // All five font fields, including italic and underline, are carried as ints, not
            // bools; a non-zero italic value such as 1 stays 1 on the managed side.
            dest.FontHeight = ((int)(source->FontHeight));
            dest.FontWeight = ((int)(source->FontWeight));
            dest.FontItalic = ((int)(source->FontItalic));
            dest.FontUnderline = ((int)(source->FontUnderline));
            dest.FontPitchFamily = ((int)(source->FontPitchFamily));
            // The face name and caption text are embedded fields, so they are read through dit
            // from their addresses, as in the Caption overload.
            dest.FontFaceName = dit(&source->FontFaceName);
            dest.Caption = dit(&source->Caption);
            return dest;
        }

        #endregion
        #region ColorAdjust

        /// <summary>
        /// Managed-to-native entry for colour adjustment, with cla as the setup call and the usual
        /// null and cleanup rules.
        /// </summary>
        internal static unsafe CEffectSettingsColorAdjustment* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsColorAdjustment* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsColorAdjustment*)@new(((uint)sizeof(CEffectSettingsColorAdjustment)));
                if (dest != null)
                {
                    CEffectSettingsColorAdjustment* temp = cla(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsColorAdjustment))));
                }
            }
        }

        /// <summary>
        /// Copies the five adjustment doubles and then the shared Base header into the native
        /// struct. A null source returns dest unchanged.
        /// </summary>
        internal static unsafe CEffectSettingsColorAdjustment* ehd(SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment source, CEffectSettingsColorAdjustment* dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest->Brightness = ((double)(source.Brightness));
            dest->Contrast = ((double)(source.Contrast));
            dest->Hue = ((double)(source.Hue));
            dest->Saturation = ((double)(source.Saturation));
            dest->Gamma = ((double)(source.Gamma));
            // The effect type goes into the native EffectType enum by numeric value, together with
            // the two assertion flags.
            dest->Base.EffectType = ((GeneratedClasses.EffectType)(source.EffectType));
            dest->Base.UseAssertMessages = ((bool)(source.UseAssertMessages));
            dest->Base.ThrowOnInvalidPropertyName = ((bool)(source.ThrowOnInvalidPropertyName));
            return dest;
        }

        /// <summary>
        /// Null in, null out; otherwise a new managed object is filled by ehf below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment ehe(CEffectSettingsColorAdjustment* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment());
        }

        /// <summary>
        /// Reads back only the five adjustment values; the Base header fields are not copied into
        /// dest in this direction.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment ehf(CEffectSettingsColorAdjustment*  source, SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment dest)
        {
            if (source ==  null)
            {
                return dest;
            }

            dest.Brightness = ((double)(source->Brightness));
            dest.Contrast = ((double)(source->Contrast));
            dest.Hue = ((double)(source->Hue));
            dest.Saturation = ((double)(source->Saturation));
            dest.Gamma = ((double)(source->Gamma));
            return dest;
        }

        #endregion
        #region ColorReplacement

        /// <summary>
        /// Managed-to-native entry for colour-replacement settings, with cle as the setup call. Its
        /// result comes from the ehd overload for this settings type.
        /// </summary>
        internal static unsafe CEffectSettingsColorReplacement* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsColorReplacement* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsColorReplacement*)@new(((uint)sizeof(CEffectSettingsColorReplacement)));
                if (dest != null)
                {
                    CEffectSettingsColorReplacement* temp = cle(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsColorReplacement))));
                }
            }
        }

        /// <summary>
        /// Null in, null out; otherwise a new settings object is filled by the ehf overload for
        /// EffectSettingsColorReplacement.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement ehe(CEffectSettingsColorReplacement* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement());
        }

        /// <summary>
        /// Managed-to-native entry for a single old-to-new colour replacement. It has the same
        /// allocation rules as the settings version, with cli as the setup call.
        /// </summary>
        internal static unsafe CEffectColorReplacement* ehc(SnagitCommonDotNet.EffectVms.EffectColorReplacement source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectColorReplacement* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectColorReplacement*)@new(((uint)sizeof(CEffectColorReplacement)));
                if (dest != null)
                {
                    CEffectColorReplacement* temp = cli(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectColorReplacement))));
                }
            }
        }

        /// <summary>
        /// Null in, null out; otherwise a new replacement object is filled by ehf below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectColorReplacement ehe(CEffectColorReplacement* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectColorReplacement());
        }

        /// <summary>
        /// Converts one replacement: two independently nullable colours, the mode and the accuracy.
        /// A null source returns dest unchanged.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectColorReplacement ehf(CEffectColorReplacement* source, SnagitCommonDotNet.EffectVms.EffectColorReplacement dest)
        {
            if (source == null)
            {
                return dest;
            }

            // A null old colour gives a null managed colour; otherwise it becomes a new
            // InteropColor filled by the InteropColor ehf overload.
            SnagitCommonDotNet.InteropColor csharp_dest_OldColor;
            GeneratedClasses.CInteropColor* mangledOldColor = source->OldColor;
            if (mangledOldColor == null)
            {
                csharp_dest_OldColor = null;
            }
            else
            {
                csharp_dest_OldColor = ehf(mangledOldColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.OldColor = csharp_dest_OldColor;

            // New colour, with the same null-to-null rule.
            SnagitCommonDotNet.InteropColor csharp_dest_NewColor;
            GeneratedClasses.CInteropColor* mangledNewColor = source->NewColor;
            if (mangledNewColor == null)
            {
                csharp_dest_NewColor = null;
            }
            else
            {
                csharp_dest_NewColor = ehf(mangledNewColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.NewColor = csharp_dest_NewColor;
            // The mode is cast by numeric value, and the accuracy is copied as a double.
            dest.ColorReplacementMode = ((SnagitCommonDotNet.EffectVms.ColorReplacementMode)(source->ColorReplacementMode));
            dest.ColorAccuracy = ((double)(source->ColorAccuracy));
            return dest;
        }

        #endregion
        #region Edge

        /// <summary>
        /// Managed-to-native entry for edge settings, with clm as the setup call and the usual null
        /// and cleanup rules.
        /// </summary>
        internal static unsafe CEffectSettingsEdge* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsEdge source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsEdge* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsEdge*)@new(((uint)sizeof(CEffectSettingsEdge)));
                if (dest != null)
                {
                    CEffectSettingsEdge* temp = clm(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsEdge))));
                }
            }
        }

        /// <summary>
        /// Null in, null out; otherwise a new edge object is filled by the EffectSettingsEdge ehf
        /// overload.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsEdge ehe(CEffectSettingsEdge* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsEdge());
        }

        #endregion
        #region Filter

        /// <summary>
        /// Managed-to-native entry for filter settings, with clq as the setup call and the usual
        /// rules.
        /// </summary>
        internal static unsafe CEffectSettingsFilter* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsFilter  source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsFilter* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsFilter*)@new(((uint)sizeof(CEffectSettingsFilter)));
                if (dest != null)
                {
                    CEffectSettingsFilter* temp = clq(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsFilter))));
                }
            }
        }

        /// <summary>
        /// Writes the filter type, the intensity and the shared Base header. A null source returns
        /// dest unchanged.
        /// </summary>
        internal static unsafe CEffectSettingsFilter* ehd(SnagitCommonDotNet.EffectVms.EffectSettingsFilter source, CEffectSettingsFilter* dest)
        {
            if (source == null)
            {
                return dest;
            }

            // FilterType is converted between the native and managed enums by its integer value,
            // so the two must number their members alike.
            dest->CurrentFilterType = ((GeneratedClasses.FilterType)(source.CurrentFilterType));
            dest->Intensity = ((int)(source.Intensity));
            dest->Base.EffectType = ((GeneratedClasses.EffectType)(source.EffectType));
            dest->Base.UseAssertMessages = ((bool)(source.UseAssertMessages));
            dest->Base.ThrowOnInvalidPropertyName = ((bool)(source.ThrowOnInvalidPropertyName));
            return dest;
        }

        /// <summary>
        /// Unlike most ehe overloads, this one copies the two filter fields inline instead of
        /// calling ehf. It reads the same two fields as ehf below, so a field added to one must be
        /// added to the other to keep both conversions equal.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsFilter ehe(CEffectSettingsFilter* source)
        {
            if (source == null)
            {
                return null;
            }

            SnagitCommonDotNet.EffectVms.EffectSettingsFilter csharp_dest = new SnagitCommonDotNet.EffectVms.EffectSettingsFilter();
            csharp_dest.CurrentFilterType = ((SnagitCommonDotNet.EffectVms.FilterType)(source->CurrentFilterType));
            csharp_dest.Intensity = ((int)(source->Intensity));
            return csharp_dest;
        }

        /// <summary>
        /// Fills an existing object with the filter type and intensity; a null source returns dest
        /// unchanged, and Base is not read.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsFilter ehf(CEffectSettingsFilter* source,  SnagitCommonDotNet.EffectVms.EffectSettingsFilter dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest.CurrentFilterType = ((SnagitCommonDotNet.EffectVms.FilterType)(source->CurrentFilterType));
            dest.Intensity = ((int)(source->Intensity));
            return dest;
        }

        #endregion
        #region Rotation

        /// <summary>
        /// Managed-to-native entry for rotation, with clu as the setup call and the usual null and
        /// cleanup rules.
        /// </summary>
        internal static unsafe CEffectSettingsRotation* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsRotation source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsRotation* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsRotation*)@new(((uint)sizeof(CEffectSettingsRotation)));
                if (dest != null)
                {
                    CEffectSettingsRotation* temp = clu(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsRotation))));
                }
            }
        }

        /// <summary>
        /// Writes the angle, the resize flag and the shared Base header. A null source returns dest
        /// unchanged.
        /// </summary>
        internal static unsafe CEffectSettingsRotation* ehd(SnagitCommonDotNet.EffectVms.EffectSettingsRotation source, CEffectSettingsRotation* dest)
        {
            if (source == null)
            {
                return dest;
            }

            // The angle is stored as an int on both sides.
            dest->Angle = ((int)(source.Angle));
            dest->ResizeImage = ((bool)(source.ResizeImage));
            dest->Base.EffectType = ((GeneratedClasses.EffectType)(source.EffectType));
            dest->Base.UseAssertMessages = ((bool)(source.UseAssertMessages));
            dest->Base.ThrowOnInvalidPropertyName = ((bool)(source.ThrowOnInvalidPropertyName));
            return dest;
        }

        /// <summary>
        /// Builds the managed object inline from the same two fields that ehf below copies, so both
        /// must be kept in step.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsRotation ehe(CEffectSettingsRotation* source)
        {
            if (source == null)
            {
                return null;
            }

            SnagitCommonDotNet.EffectVms.EffectSettingsRotation csharp_dest = new SnagitCommonDotNet.EffectVms.EffectSettingsRotation();
            csharp_dest.Angle = ((int)(source->Angle));
            csharp_dest.ResizeImage = ((bool)(source->ResizeImage));
            return csharp_dest;
        }

        /// <summary>
        /// Fills an existing rotation object; a null source returns dest unchanged, and Base is not
        /// read.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsRotation ehf(CEffectSettingsRotation* source, SnagitCommonDotNet.EffectVms.EffectSettingsRotation dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest.Angle = ((int)(source->Angle));
            dest.ResizeImage = ((bool)(source->ResizeImage));
            return dest;
        }

        #endregion
        #region Scale
       
        /// <summary>
        /// Managed-to-native entry for scaling, with cly as the setup call and the usual null and
        /// cleanup rules.
        /// </summary>
        internal static unsafe CEffectSettingsScale* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsScale  source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsScale* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsScale*)@new(((uint)sizeof(CEffectSettingsScale)));
                if (dest != null)
                {
                    CEffectSettingsScale* temp = cly(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsScale))));
                }
            }
        }

        /// <summary>
        /// Writes the scale mode, aspect flag, target size, percentages and the shared Base header.
        /// A null source returns dest unchanged.
        /// </summary>
        internal static unsafe CEffectSettingsScale* ehd(SnagitCommonDotNet.EffectVms.EffectSettingsScale source, CEffectSettingsScale* dest)
        {
            if (source == null)
            {
                return dest;
            }

            // ScaleType crosses between the two enums by numeric value.
            dest->EffectScaleType = ((GeneratedClasses.ScaleType)(source.EffectScaleType));
            dest->KeepAspectRatio = ((bool)(source.KeepAspectRatio));
            dest->TargetWidth = ((int)(source.TargetWidth));
            dest->TargetHeight = ((int)(source.TargetHeight));
            dest->ScalePercentageWidth = ((int)(source.ScalePercentageWidth));
            dest->ScalePercentageHeight = ((int)(source.ScalePercentageHeight));
            dest->Base.EffectType = ((GeneratedClasses.EffectType)(source.EffectType));
            dest->Base.UseAssertMessages = ((bool)(source.UseAssertMessages));
            dest->Base.ThrowOnInvalidPropertyName = ((bool)(source.ThrowOnInvalidPropertyName));
            return dest;
        }

        /// <summary>
        /// Null in, null out; otherwise a new scale object is filled by ehf below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsScale ehe(CEffectSettingsScale* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsScale());
        }

        /// <summary>
        /// Copies the same six scale fields back, casting the mode to the managed ScaleType; Base
        /// is not read.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsScale ehf(CEffectSettingsScale* source, SnagitCommonDotNet.EffectVms.EffectSettingsScale dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest.EffectScaleType = ((SnagitCommonDotNet.EffectVms.ScaleType)(source->EffectScaleType));
            dest.KeepAspectRatio = ((bool)(source->KeepAspectRatio));
            dest.TargetWidth = ((int)(source->TargetWidth));
            dest.TargetHeight = ((int)(source->TargetHeight));
            dest.ScalePercentageWidth = ((int)(source->ScalePercentageWidth));
            dest.ScalePercentageHeight = ((int)(source->ScalePercentageHeight));
            return dest;
        }

        #endregion
        #region Shadow
       
        /// <summary>
        /// Managed-to-native entry for shadow settings, with cmc as the setup call and the usual
        /// null and cleanup rules.
        /// </summary>
        internal static unsafe CEffectSettingsShadow* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsShadow source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsShadow* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsShadow*)@new(((uint)sizeof(CEffectSettingsShadow)));
                if (dest != null)
                {
                    CEffectSettingsShadow* temp = cmc(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsShadow))));
                }
            }
        }

        /// <summary>
        /// Null in, null out; otherwise a new shadow object is filled by ehf below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsShadow ehe(CEffectSettingsShadow* source)
        {
            if (source == null)
            {
                return null;
            }

            return ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsShadow());
        }

        /// <summary>
        /// Also serves the perspective-shear conversion for its nested shadow. A null source
        /// returns dest unchanged.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsShadow ehf(CEffectSettingsShadow* source, SnagitCommonDotNet.EffectVms.EffectSettingsShadow dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest.Size = ((int)(source->Size));

            // A null native colour sets dest.Color to null; otherwise it becomes a new
            // InteropColor filled by the InteropColor ehf overload.
            SnagitCommonDotNet.InteropColor csharp_dest_Color;
            GeneratedClasses.CInteropColor* mangledColor = source->Color;
            if (mangledColor == null)
            {
                csharp_dest_Color = null;
            }
            else
            {
                csharp_dest_Color = ehf(mangledColor, new SnagitCommonDotNet.InteropColor());
            }

            dest.Color = csharp_dest_Color;
            // The direction is cast by numeric value into WPFCommonControls.Direction, so that
            // enum must number its members the same way as the native one.
            dest.Direction = ((WPFCommonControls.Direction)(source->Direction));
            return dest;
        }
        #endregion
        #region Trim
        /// <summary>
        /// Managed-to-native entry for trimming, with cmg as the setup call and the usual null and
        /// cleanup rules.
        /// </summary>
        internal static unsafe CEffectSettingsTrim* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsTrim  source)
        {
            if (source == null)
            {
                return null;
            }

            CEffectSettingsTrim* dest = null;
            bool returnValue = false;

            try
            {
                dest = (CEffectSettingsTrim*)@new(((uint)sizeof(CEffectSettingsTrim)));
                if (dest != null)
                {
                    CEffectSettingsTrim* temp = cmg(dest);
                    returnValue = true;
                    return ehd(source, temp);
                }

                returnValue = true;
                return null;
            }
            finally
            {
                if (!returnValue)
                {
                    Module1.delete(((void*)(dest)), ((uint)(sizeof(CEffectSettingsTrim))));
                }
            }
        }

        /// <summary>
        /// Writes the auto-trim flag, the four edge amounts and the shared Base header. A null
        /// source returns dest unchanged.
        /// </summary>
        internal static unsafe CEffectSettingsTrim* ehd(SnagitCommonDotNet.EffectVms.EffectSettingsTrim source, CEffectSettingsTrim* dest)
        {
            if (source == null)
            {
                return dest;
            }

            dest->AutoTrim = ((bool)(source.AutoTrim));
            // The four edge amounts are copied as ints in the order left, top, right, bottom; each
            // one is independent of the others.
            dest->Left = ((int)(source.Left));
            dest->Top = ((int)(source.Top));
            dest->Right = ((int)(source.Right));
            dest->Bottom = ((int)(source.Bottom));
            // As in the other ehd overloads, the shared header is written after the type-specific
            // fields.
            dest->Base.EffectType = ((GeneratedClasses.EffectType)(source.EffectType));
            dest->Base.UseAssertMessages = ((bool)(source.UseAssertMessages));
            dest->Base.ThrowOnInvalidPropertyName = ((bool)(source.ThrowOnInvalidPropertyName));
            return dest;
        }
        #endregion
    }
}
