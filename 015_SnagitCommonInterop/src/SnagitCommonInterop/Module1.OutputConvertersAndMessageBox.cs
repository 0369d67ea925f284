/*
 * Converts effect settings, document info, string list containers and message box results between
 * managed objects and their native counterparts by reading and writing fixed byte offsets. It also
 * supplies small helpers for native vectors, pointer pairs, sizes and rectangles, plus the glue
 * that lets native code host a managed custom message box. Managed-to-native converters allocate a
 * native block with @new, run a construction call on it, and then fill the fields through an ehd
 * overload. Native-to-managed converters named ehe create a fresh object and hand it to ehf, which
 * fills an existing destination. Vector helpers treat a container as consecutive first/last/end
 * pointer words, so a count is the byte span shifted by the element size. Managed objects
 * reachable from native memory are held through GCHandle values stored as 32-bit words, which emy,
 * emr or emf allocate and emq or emx free and zero.
 */
namespace SnagitCommonInterop
{
    using ATL;
    using std;
    using System;
    using System.Runtime.InteropServices;

    internal unsafe partial class Module1
    {
        /// <summary>
        /// A null native pointer gives null; otherwise ehf fills a new EffectSettingsTrim, so
        /// callers get either null or a fully copied object.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsTrim ehe(GeneratedClasses.CEffectSettingsTrim* source)
        {
            SnagitCommonDotNet.EffectVms.EffectSettingsTrim csharpData;
            if (source == null)
            {
                csharpData = null;
            }
            else
            {
                csharpData = ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsTrim());
            }
            return csharpData;
        }

        /// <summary>
        /// Copies the native trim layout into an existing object: one flag byte at offset 12, then
        /// four 32-bit ints at offsets 16, 20, 24 and 28. A null source leaves dest untouched and
        /// returns it, so values already set on dest are kept.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsTrim ehf(GeneratedClasses.CEffectSettingsTrim* source, SnagitCommonDotNet.EffectVms.EffectSettingsTrim dest)
        {
            SnagitCommonDotNet.EffectVms.EffectSettingsTrim csharpData;
            if (source == null)
            {
                csharpData = dest;
            }
            else
            {
                // Any nonzero byte reads as true; the byte is read signed but only compared
                // against zero.
                dest.AutoTrim = *(((sbyte*)source) + 12) != 0;
                // Int index 4 is byte offset 16, the first int after the flag's slot; Top, Right
                // and Bottom follow at 20, 24 and 28.
                dest.Left = *(((int*)source) + 4);
                dest.Top = *(((int*)source) + 5);
                dest.Right = *(((int*)source) + 6);
                dest.Bottom = *(((int*)source) + 7);
                csharpData = dest;
            }
            return csharpData;
        }

        /// <summary>
        /// A null input returns a null pointer without allocating. Otherwise a 72-byte block is
        /// allocated, cmk runs on it, and ehd copies the managed fields into the result.
        /// </summary>
        internal static unsafe GeneratedClasses.CEffectSettingsWatermark* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsWatermark source)
        {
            GeneratedClasses.CEffectSettingsWatermark* watermarkPtr;
            if (source == null)
            {
                watermarkPtr = null;
            }
            else
            {
                // The 72 here must equal the size passed to delete below, because the two sizes
                // pair this allocation with its release.
                GeneratedClasses.CEffectSettingsWatermark *watermarkPtr2 = (GeneratedClasses.CEffectSettingsWatermark*) @new(72u);
                // flag is set only after the construction step returns normally; if cmk throws,
                // the finally block sees false and releases the raw block so it does not leak.
                bool flag = false;
                try
                {
                    if (watermarkPtr2 != null)
                    {
                        watermarkPtr = cmk(watermarkPtr2);
                        flag = true;
                    }
                    else
                    {
                        // When @new returns null the result stays null, and flag is still set so
                        // the finally block deletes nothing.
                        watermarkPtr = null;
                        flag = true;
                    }
                }
                finally
                {
                    // This branch runs only when an exception escaped the try block; on success
                    // the block belongs to the returned pointer.
                    if (!flag)
                    {
                        delete((void*) watermarkPtr2, 72u);
                    }
                }
                // ehd receives whatever the construction step produced, including null when
                // allocation returned null.
                watermarkPtr = ehd(source, watermarkPtr);
            }
            return watermarkPtr;
        }

        /// <summary>
        /// Same null-or-new pattern as the trim overload, delegating the field copy to the
        /// watermark ehf.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsWatermark ehe(GeneratedClasses.CEffectSettingsWatermark* source)
        {
            SnagitCommonDotNet.EffectVms.EffectSettingsWatermark watermark;
            if (source == null)
            {
                watermark = null;
            }
            else
            {
                watermark = ehf(source, new SnagitCommonDotNet.EffectVms.EffectSettingsWatermark());
            }
            return watermark;
        }

        /// <summary>
        /// Field map of the native watermark: FilePath from the ATL.fj at byte 12, doubles at 16,
        /// 24 and 32, the Emboss byte at 40, the direction int at 44, EmbossDepth at 48, three flag
        /// bytes at 56 to 58, and a color pointer word at 60.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsWatermark ehf(GeneratedClasses.CEffectSettingsWatermark* source, SnagitCommonDotNet.EffectVms.EffectSettingsWatermark dest)
        {
            SnagitCommonDotNet.EffectVms.EffectSettingsWatermark watermark;
            if (source == null)
            {
                watermark = dest;
            }
            else
            {
                dest.FilePath = dit((ATL.fj*)(((byte*)source) + 12));
                // Double index 2 is byte 16, and indices 3 and 4 are bytes 24 and 32. These
                // offsets are tied to the native layout, so a change in the native field order
                // would be misread without any error.
                dest.HorizontalOffset = *(((double*)source) + 2);
                dest.VerticalOffset = *(((double*)source) + 3);
                dest.ImageScale = *(((double*)source) + 4);
                dest.Emboss = *(((sbyte*)source) + 40) != 0;
                // The native int at byte 44 is cast directly to the managed Direction enum with no
                // range check, so the numeric values of both enums must agree.
                dest.EmbossDirection = (WPFCommonControls.Direction) (*((int*) (((byte*)source) + 0x2c)));
                dest.EmbossDepth = *(((double*)source) + 6);
                dest.Overlay = *(((sbyte*)source) + 0x38) != 0;
                dest.SmoothScale = *(((sbyte*)source) + 0x39) != 0;
                dest.UseTransparentColor = *(((sbyte*)source) + 0x3a) != 0;
                SnagitCommonDotNet.InteropColor color;
                // The color is stored as a pointer in a 32-bit word at byte 60, so this read
                // depends on 4-byte pointers.
                GeneratedClasses.CInteropColor* colorPtr = (GeneratedClasses.CInteropColor*) *((int*) (((byte*)source) + 0x3c));
                // A null native color sets TransparentColor to null, which replaces any color dest
                // already had.
                if (colorPtr == null)
                {
                    color = null;
                }
                else
                {
                    // The InteropColor overload of ehf copies the pointed-to color into a new
                    // managed object.
                    color = ehf(colorPtr, new SnagitCommonDotNet.InteropColor());
                }
                dest.TransparentColor = color;
                watermark = dest;
            }
            return watermark;
        }

        /// <summary>
        /// Same allocate, construct and fill sequence as the watermark overload, using a 56-byte
        /// block and cmo as the construction step.
        /// </summary>
        internal static unsafe GeneratedClasses.CDocumentInfo* ehc(SnagitCommonDotNet.Outputs.DocumentInfo source)
        {
            GeneratedClasses.CDocumentInfo* infoPtr;
            if (source == null)
            {
                infoPtr = null;
            }
            else
            {
                // The 56 must match the size passed to delete in the finally block.
                GeneratedClasses.CDocumentInfo *infoPtr2 = (GeneratedClasses.CDocumentInfo*) @new(56u);
                bool flag = false;
                try
                {
                    if (infoPtr2 != null)
                    {
                        infoPtr = cmo(infoPtr2);
                        flag = true;
                    }
                    else
                    {
                        infoPtr = null;
                        flag = true;
                    }
                }
                finally
                {
                    if (!flag)
                    {
                        delete((void*) infoPtr2, 56u);
                    }
                }
                infoPtr = ehd(source, infoPtr);
            }
            return infoPtr;
        }

        /// <summary>
        /// A null pointer gives null; otherwise the CDocumentInfo overload of ehf fills a new
        /// DocumentInfo.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.Outputs.DocumentInfo ehe(GeneratedClasses.CDocumentInfo* source)
        {
            SnagitCommonDotNet.Outputs.DocumentInfo info;
            if (source == null)
            {
                info = null;
            }
            else
            {
                info = ehf(source, new SnagitCommonDotNet.Outputs.DocumentInfo());
            }
            return info;
        }

        /// <summary>
        /// Same allocate, construct and fill sequence, using a 16-byte block constructed by cms and
        /// filled by ehd.
        /// </summary>
        internal static unsafe GeneratedClasses.CStringListContainer* ehc(SnagitCommonDotNet.Outputs.StringListContainer source)
        {
            GeneratedClasses.CStringListContainer* containerPtr;
            if (source == null)
            {
                containerPtr = null;
            }
            else
            {
                // The 16 must match the size passed to delete in the finally block.
                GeneratedClasses.CStringListContainer *containerPtr2 = (GeneratedClasses.CStringListContainer*) @new(16u);
                bool flag = false;
                try
                {
                    if (containerPtr2 != null)
                    {
                        containerPtr = cms(containerPtr2);
                        flag = true;
                    }
                    else
                    {
                        containerPtr = null;
                        flag = true;
                    }
                }
                finally
                {
                    if (!flag)
                    {
                        delete((void*) containerPtr2, 16u);
                    }
                }
                containerPtr = ehd(source, containerPtr);
            }
            return containerPtr;
        }

        /// <summary>
        /// A null pointer gives null; otherwise a new StringListContainer is filled by the overload
        /// below.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.Outputs.StringListContainer ehe(GeneratedClasses.CStringListContainer* source)
        {
            SnagitCommonDotNet.Outputs.StringListContainer container;
            if (source == null)
            {
                container = null;
            }
            else
            {
                container = ehf(source, new SnagitCommonDotNet.Outputs.StringListContainer());
            }
            return container;
        }

        /// <summary>
        /// Appends every string of the native vector to dest.Values. Existing entries are kept, so
        /// filling the same dest twice doubles the list.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.Outputs.StringListContainer ehf(GeneratedClasses.CStringListContainer* source, SnagitCommonDotNet.Outputs.StringListContainer dest)
        {
            SnagitCommonDotNet.Outputs.StringListContainer container;
            if (source == null)
            {
                container = dest;
            }
            else
            {
                // Creates a list when none exists, so a freshly constructed dest can receive
                // entries.
                if (dest.Values == null)
                {
                    dest.Values = new System.Collections.Generic.List<string>();
                }
                if (dest.Values != null)
                {
                    // The vector's first and last element pointers sit at int index 1 and 2 (bytes
                    // 4 and 8), and each element is 4 bytes. For example, first 0x1000 and last
                    // 0x100C give 12 >> 2 = 3 strings; an empty vector has first equal to last and
                    // adds nothing.
                    for (uint index = 0; index < ((((uint) *(((int*)source) + 2)) - ((uint) *((((int*)source) + 1)))) >> 2); index += 1)
                    {
                        // Element index is turned into an address as first + index * 4, and dit
                        // turns that element into the string that is added.
                        dest.Values.Add(dit((ATL.fj*) ((((int) index) * 4) + *(((int*)source) + 1))));
                    }
                }
                container = dest;
            }
            return container;
        }

        /// <summary>
        /// Allocates a 12-byte block and constructs it with cmw. It then writes the response as an
        /// int at byte 4 and DontShowAgain at byte 8 directly, which are the same offsets ehd, ehe
        /// and ehf use.
        /// </summary>
        internal static unsafe GeneratedClasses.CShowMessageResult* ehc(SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult source)
        {
            GeneratedClasses.CShowMessageResult* resultPtr;
            if (source == null)
            {
                resultPtr = null;
            }
            else
            {
                // The 12 must match the size passed to delete in the finally block.
                GeneratedClasses.CShowMessageResult *resultPtr2 = (GeneratedClasses.CShowMessageResult*) @new(12u);
                bool flag = false;
                try
                {
                    if (resultPtr2 != null)
                    {
                        resultPtr = cmw(resultPtr2);
                        flag = true;
                    }
                    else
                    {
                        resultPtr = null;
                        flag = true;
                    }
                }
                finally
                {
                    if (!flag)
                    {
                        delete((void*) resultPtr2, 12u);
                    }
                }
                *(((int*)resultPtr) + 1) = (int) source.MessageBoxResponse;
                *(bool*)(((byte*)resultPtr) + 8) = source.DontShowAgain;
            }
            return resultPtr;
        }

        /// <summary>
        /// Writes the same two fields into an existing native result; a null source returns dest
        /// unchanged.
        /// </summary>
        internal static unsafe GeneratedClasses.CShowMessageResult* ehd(SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult source, GeneratedClasses.CShowMessageResult* dest)
        {
            GeneratedClasses.CShowMessageResult* resultPtr;
            if (source == null)
            {
                resultPtr = dest;
            }
            else
            {
                *(((int*)dest) + 1) = (int) source.MessageBoxResponse;
                *(bool*)(((byte*)dest) + 8) = source.DontShowAgain;
                resultPtr = dest;
            }
            return resultPtr;
        }

        /// <summary>
        /// Builds a new managed result: the int at byte 4 is cast to MessageBoxResponse, and a
        /// nonzero byte at 8 becomes DontShowAgain.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult ehe(GeneratedClasses.CShowMessageResult* source)
        {
            SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult result;
            if (source == null)
            {
                result = null;
            }
            else
            {
                SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult oresult = new SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult {
                    MessageBoxResponse = (SnagitCommonDotNet.Utilities.MessageBoxes.MessageBoxResponse) (*(((int*)source) + 1)),
                    DontShowAgain = *(((sbyte*)source) + 8) != 0
                };
                result = oresult;
            }
            return result;
        }

        /// <summary>
        /// Performs the same reads as ehe but stores them into the caller's object; a null source
        /// returns dest untouched.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult ehf(GeneratedClasses.CShowMessageResult* source, SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult dest)
        {
            SnagitCommonDotNet.Utilities.MessageBoxes.ShowMessageResult result;
            if (source == null)
            {
                result = dest;
            }
            else
            {
                dest.MessageBoxResponse = (SnagitCommonDotNet.Utilities.MessageBoxes.MessageBoxResponse) (*(((int*)source) + 1));
                dest.DontShowAgain = *(((sbyte*)source) + 8) != 0;
                result = dest;
            }
            return result;
        }

        /// <summary>
        /// Stores Width in the first int and Height in the second. The int casts truncate toward
        /// zero, so a width of 10.9 becomes 10.
        /// </summary>
        internal static unsafe CSize* ehc(CSize* b, System.Windows.Size source)
        {
            int num = (int) source.Height;
            *((int*) b) = (int) source.Width;
            *(((int*)b) + 1) = num;
            return b;
        }

        /// <summary>
        /// Returns the pointer held in the first word of the layout without changing who owns it.
        /// </summary>
        internal static unsafe GeneratedClasses.CEffectColorReplacement* ehg(std.fv* b) => 
            ((GeneratedClasses.CEffectColorReplacement*) *((int*) b));

        /// <summary>
        /// Element address is the first pointer (word 0) plus _Pos * 4. There is no bounds check,
        /// so _Pos must be below the count ehi returns.
        /// </summary>
        internal static unsafe ATL.fj* ehh(std.en* b, uint _Pos) => 
            (((ATL.fj*) ((((int) _Pos) * 4) + *((int*) b))));

        /// <summary>
        /// Count is (last - first) &gt;&gt; 2, with last in word 1 and first in word 0; a 8-byte
        /// span gives 2 elements.
        /// </summary>
        internal static unsafe uint ehi(std.en* b) => 
            ((((uint) (((int) (*(((int*)b) + 1)))) - ((uint) (*((int*)b)))) >> 2));

        /// <summary>
        /// Appends through ehk and discards the returned element address.
        /// </summary>
        internal static unsafe void ehj(std.en* b, ATL.fj* _Val)
        {
            ehk(b, _Val);
            return;
        }

        /// <summary>
        /// Words 1 and 2 hold last and end. When they are equal there is no spare capacity, so eil
        /// handles the insert at the current last position; otherwise ehl constructs the element in
        /// place.
        /// </summary>
        internal static unsafe ATL.fj* ehk(std.en* b, ATL.fj* h)
        {
            uint num = (uint) (*(((int*)b) + 1));
            return ((num == (*(((int*)b) + 2))) ? eil(b, (int) num, h) : ehl(b, h));
        }

        /// <summary>
        /// Constructs a copy of h in the slot at last through gys, advances last by one 4-byte
        /// element, and returns the new element's address.
        /// </summary>
        internal static unsafe ATL.fj* ehl(std.en* b, ATL.fj* h)
        {
            gys((ATL.fj*) *(((int*)b) + 1), h);
            // The old last value is kept so the address of the element just built can be returned
            // after the word is advanced.
            int num = *(((int*)b) + 1);
            int num2 = num;
            *(((int*)b) + 1) = num + 4;
            return (ATL.fj*) num2;
        }

        /// <summary>
        /// Same index arithmetic as ehh, applied to 4-byte Direction elements.
        /// </summary>
        internal static unsafe GeneratedEnums.Direction.Direction* ehm(std.eo* b, uint _Pos) => 
            (((GeneratedEnums.Direction.Direction*) ((((int) _Pos) * 4) + *((int*) b))));

        /// <summary>
        /// Element count for the Direction vector, computed the same way as ehi.
        /// </summary>
        internal static unsafe uint ehn(std.eo* b) => 
            ((((uint) (((int) (*(((int*)b) + 1)))) - ((uint) (*((int*)b)))) >> 2));

        /// <summary>
        /// Appends through ehp and discards its result.
        /// </summary>
        internal static unsafe void eho(std.eo* b, GeneratedEnums.Direction.Direction* _Val)
        {
            ehp(b, _Val);
            return;
        }

        /// <summary>
        /// Elements of this vector are 8 bytes, so the index is scaled by 8 instead of 4.
        /// </summary>
        internal static unsafe std.fm* ehr(std.ep* b, uint _Pos) => 
            (((std.fm*) ((((int) _Pos) * 8) + *((int*) b))));

        /// <summary>
        /// The shift by 3 matches the 8-byte elements; a 24-byte span holds 3 elements.
        /// </summary>
        internal static unsafe uint ehs(std.ep* b) => 
            ((((uint) (((int) (*(((int*)b) + 1)))) - ((uint) (*((int*)b)))) >> 3));

        internal static unsafe void eht(std.ep* b, std.fm* _Val)
        {
            ehu(b, _Val);
            return;
        }

        /// <summary>
        /// Same capacity test as ehk: eit handles the insert when last equals end, and ehv
        /// constructs in place otherwise.
        /// </summary>
        internal static unsafe std.fm* ehu(std.ep* b, std.fm* h)
        {
            uint num = (uint) (*(((int*)b) + 1));
            return ((num == (*(((int*)b) + 2))) ? eit(b, (int) num, h) : ehv(b, h));
        }

        /// <summary>
        /// Move-constructs the two-word element from h into the slot at last. The slot is zeroed,
        /// both words are copied, and h is zeroed so only the new slot holds the pointer pair; last
        /// then advances by 8.
        /// </summary>
        internal static unsafe std.fm* ehv(std.ep* b, std.fm* h)
        {
            std.fm* canvasesPtr = ((std.fm*) (*(((int*)b) + 1)));
            *((int*) canvasesPtr) = 0;
            *(((int*)canvasesPtr) + 1) = 0;
            *((int*) canvasesPtr) = *((int*) h);
            *(((int*)canvasesPtr) + 1) = *(((int*)h) + 1);
            *((int*) h) = 0;
            *(((int*)h) + 1) = 0;
            // The old last value is returned as the address of the new element.
            int num = *(((int*)b) + 1);
            int num2 = num;
            *(((int*)b) + 1) = num + 8;
            return (std.fm*) num2;
        }

        /// <summary>
        /// Like ehg, these accessors return the pointer in word 0 of a two-word layout and leave
        /// the second word alone.
        /// </summary>
        internal static unsafe GeneratedClasses.CCaptionOptions* ehw(std.ev* b) => 
            ((GeneratedClasses.CCaptionOptions*) *((int*) b));

        internal static unsafe GeneratedClasses.CInteropColor* ehx(std.ew* b) => 
            ((GeneratedClasses.CInteropColor*) *((int*) b));

        internal static unsafe GeneratedClasses.CEffectSettingsShadow* ehy(std.ex* b) => 
            ((GeneratedClasses.CEffectSettingsShadow*) *((int*) b));

        internal static unsafe GeneratedClasses.CEffectSettingsBorder* ehz(std.ey* b) => 
            ((GeneratedClasses.CEffectSettingsBorder*) *((int*) b));

        /// <summary>
        /// Does no work on the given range for these element types, so calling it leaves the
        /// elements as they are.
        /// </summary>
        internal static unsafe void eia(std.en* b, ATL.fj* A_0, ATL.fj* A_1)
        {
        }

        internal static unsafe void eib(std.eo* b, GeneratedEnums.Direction.Direction* A_0, GeneratedEnums.Direction.Direction* A_1)
        {
        }

        internal static unsafe void eic(std.ep* b, std.fm* A_0, std.fm* A_1)
        {
        }

        /// <summary>
        /// Move-assigns: both words are copied from _Right, then _Right is zeroed so only one
        /// layout holds the pointer and its control block. Whatever b held before is overwritten
        /// without any release step.
        /// </summary>
        internal static unsafe std.eq* hcg(std.eq* b, std.eq* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
            return b;
        }

        /// <summary>
        /// Same two-word move as hcg, for the std.er layout.
        /// </summary>
        internal static unsafe std.er* hci(std.er* b, std.er* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
            return b;
        }

        /// <summary>
        /// Same two-word move as hcg, for the std.es layout.
        /// </summary>
        internal static unsafe std.es* hck(std.es* b, std.es* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
            return b;
        }

        /// <summary>
        /// Same two-word move as hcg, for the std.et layout.
        /// </summary>
        internal static unsafe std.et* hcm(std.et* b, std.et* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
            return b;
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal static unsafe ATL.fj* eii(ATL.fj* _Arg) => 
            _Arg;

        internal static unsafe ATL.fj* eij(ATL.fj* _Arg) => 
            _Arg;

        /// <summary>
        /// Constructs a copy of b at _Ptr through gys; the first argument is not read.
        /// </summary>
        internal static unsafe void eik(std.fc* __unnamed000, ATL.fj* _Ptr, ATL.fj* b)
        {
            gys(_Ptr, b);
            return;
        }

        internal static unsafe GeneratedEnums.Direction.Direction* eim(GeneratedEnums.Direction.Direction* _Arg) => 
            _Arg;

        internal static unsafe GeneratedEnums.Direction.Direction* ein(GeneratedEnums.Direction.Direction* _Arg) => 
            _Arg;

        /// <summary>
        /// Copies a single 4-byte Direction value; these elements need no ownership handling.
        /// </summary>
        internal static unsafe void eio(std.fe* __unnamed000, GeneratedEnums.Direction.Direction* _Ptr, GeneratedEnums.Direction.Direction* b)
        {
            *((int*) _Ptr) = *((int*) b);
            return;
        }

        internal static unsafe std.fm* eiq(std.fm* _Arg) => 
            _Arg;

        internal static unsafe std.fm* eir(std.fm* _Arg) => 
            _Arg;

        /// <summary>
        /// Same move-construct as ehv: zero the target, copy both words, zero the source. No vector
        /// pointer is advanced here.
        /// </summary>
        internal static unsafe void eis(std.fg* __unnamed000, std.fm* _Ptr, std.fm* b)
        {
            *((int*) _Ptr) = 0;
            *(((int*)_Ptr) + 1) = 0;
            *((int*) _Ptr) = *((int*) b);
            *(((int*)_Ptr) + 1) = *(((int*)b) + 1);
            *((int*) b) = 0;
            *(((int*)b) + 1) = 0;
        }

        /// <summary>
        /// Each of these returns its argument unchanged.
        /// </summary>
        internal static unsafe std.eq* eiu(std.eq* _Arg) => 
            _Arg;

        internal static unsafe std.er* eiv(std.er* _Arg) => 
            _Arg;

        internal static unsafe std.es* eiw(std.es* _Arg) => 
            _Arg;

        internal static unsafe std.et* eix(std.et* _Arg) => 
            _Arg;

        /// <summary>
        /// Same two-word move with source zeroing as hcg, but nothing is returned.
        /// </summary>
        internal static unsafe void eiy(std.ev* b, std.ev* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
        }

        internal static unsafe void eiz(std.ew* b, std.ew* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
        }

        internal static unsafe void eja(std.ex* b, std.ex* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
        }

        internal static unsafe void ejb(std.ey* b, std.ey* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
        }

        /// <summary>
        /// Writes only the first word of b with the raw pointer and returns b; nothing else in the
        /// layout is touched.
        /// </summary>
        internal static unsafe std.mp* ejg(std.mp* b, GeneratedClasses.CEffectColorReplacement* _Ptr_)
        {
            *((int*) b) = (int) _Ptr_;
            return b;
        }

        internal static unsafe std.mr* ejl(std.mr* b, GeneratedClasses.CCaptionOptions* _Ptr_)
        {
            *((int*) b) = (int) _Ptr_;
            return b;
        }

        internal static unsafe std.mt* ejq(std.mt* b, GeneratedClasses.CInteropColor* _Ptr_)
        {
            *((int*) b) = (int) _Ptr_;
            return b;
        }

        internal static unsafe std.mv* ejv(std.mv* b, GeneratedClasses.CEffectSettingsShadow* _Ptr_)
        {
            *((int*) b) = (int) _Ptr_;
            return b;
        }

        internal static unsafe std.mx* eka(std.mx* b, GeneratedClasses.CEffectSettingsBorder* _Ptr_)
        {
            *((int*) b) = (int) _Ptr_;
            return b;
        }

        /// <summary>
        /// Same two-word move as hcg, for the std.fm element layout.
        /// </summary>
        internal static unsafe std.fm* hct(std.fm* b, std.fm* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
            return b;
        }

        /// <summary>
        /// Passes the range and the container, viewed as std.fc, to czd and returns nothing.
        /// </summary>
        internal static unsafe void ekc(std.en* b, ATL.fj* _First, ATL.fj* _Last, ATL.fj* _Dest)
        {
            czd(_First, _Last, _Dest, (std.fc*) b);
            return;
        }

        /// <summary>
        /// Same arguments as ekc, but goes through eld and returns its result.
        /// </summary>
        internal static unsafe ATL.fj* ekd(std.en* b, ATL.fj* _First, ATL.fj* _Last, ATL.fj* _Dest) => 
            eld(_First, _Last, _Dest, (std.fc*) b);

        /// <summary>
        /// Moves the Direction range through ele and discards the end pointer it returns.
        /// </summary>
        internal static unsafe void ekf(std.eo* b, GeneratedEnums.Direction.Direction* _First, GeneratedEnums.Direction.Direction* _Last, GeneratedEnums.Direction.Direction* _Dest)
        {
            ele(_First, _Last, _Dest, (std.fe*) b);
            return;
        }

        /// <summary>
        /// Same call as ekf, returning ele's end pointer.
        /// </summary>
        internal static unsafe GeneratedEnums.Direction.Direction* ekg(std.eo* b, GeneratedEnums.Direction.Direction* _First, GeneratedEnums.Direction.Direction* _Last, GeneratedEnums.Direction.Direction* _Dest) => 
            ele(_First, _Last, _Dest, (std.fe*) b);

        /// <summary>
        /// Relocates the 8-byte element range through elf.
        /// </summary>
        internal static unsafe void eki(std.ep* b, std.fm* _First, std.fm* _Last, std.fm* _Dest)
        {
            elf(_First, _Last, _Dest, (std.fg*) b);
            return;
        }

        internal static unsafe std.fm* ekj(std.ep* b, std.fm* _First, std.fm* _Last, std.fm* _Dest) => 
            elf(_First, _Last, _Dest, (std.fg*) b);

        /// <summary>
        /// These take a layout pointer and do nothing with it.
        /// </summary>
        internal static unsafe void ekl(std.mo* b)
        {
        }

        internal static unsafe void ekn(std.mq* b)
        {
        }

        internal static unsafe void ekp(std.ms* b)
        {
        }

        internal static unsafe void ekr(std.mu* b)
        {
        }

        internal static unsafe void ekt(std.mw* b)
        {
        }

        /// <summary>
        /// The final tag argument is not read; the work is the same czd call as ekc.
        /// </summary>
        internal static unsafe void eku(std.en* b, ATL.fj* _First, ATL.fj* _Last, ATL.fj* _Dest, std.ei __unnamed003)
        {
            czd(_First, _Last, _Dest, (std.fc*) b);
        }

        internal static unsafe void ekv(std.eo* b, GeneratedEnums.Direction.Direction* _First, GeneratedEnums.Direction.Direction* _Last, GeneratedEnums.Direction.Direction* _Dest, std.mn __unnamed003)
        {
            ele(_First, _Last, _Dest, (std.fe*) b);
            return;
        }

        internal static unsafe void ekw(std.ep* b, std.fm* _First, std.fm* _Last, std.fm* _Dest, std.mn __unnamed003)
        {
            elf(_First, _Last, _Dest, (std.fg*) b);
            return;
        }

        /// <summary>
        /// Stores the object pointer in word 0 and the control block pointer in word 1, without
        /// changing any reference count.
        /// </summary>
        internal static unsafe void ekx(std.et* b, GeneratedClasses.CEffectSettingsBorder* _Px, std._Ref_count_base* _Rx)
        {
            *((int*) b) = (int) _Px;
            *(((int*)b) + 1) = (int) _Rx;
        }

        internal static unsafe void eky(std.es* b, GeneratedClasses.CEffectSettingsShadow* _Px, std._Ref_count_base* _Rx)
        {
            *((int*) b) = (int) _Px;
            *(((int*)b) + 1) = (int) _Rx;
        }

        internal static unsafe void ekz(std.er* b, GeneratedClasses.CInteropColor* _Px, std._Ref_count_base* _Rx)
        {
            *((int*) b) = (int) _Px;
            *(((int*)b) + 1) = (int) _Rx;
        }

        internal static unsafe void ela(std.eq* b, GeneratedClasses.CCaptionOptions* _Px, std._Ref_count_base* _Rx)
        {
            *((int*) b) = (int) _Px;
            *(((int*)b) + 1) = (int) _Rx;
        }

        internal static unsafe void elb(std.fm* b, GeneratedClasses.CEffectColorReplacement* _Px, std._Ref_count_base* _Rx)
        {
            *((int*) b) = (int) _Px;
            *(((int*)b) + 1) = (int) _Rx;
        }

        /// <summary>
        /// Same two-word move with source zeroing as hcg.
        /// </summary>
        internal static unsafe void elc(std.fv* b, std.fv* _Right)
        {
            *((int*) b) = *((int*) _Right);
            *(((int*)b) + 1) = *(((int*)_Right) + 1);
            *((int*) _Right) = 0;
            *(((int*)_Right) + 1) = 0;
        }

        /// <summary>
        /// Moves the byte span between _First and _Last with memmove, which allows the source and
        /// destination to overlap. It returns the end of the copied range; 3 Directions are 12
        /// bytes, so the result is _Dest + 12.
        /// </summary>
        internal static unsafe GeneratedEnums.Direction.Direction* ele(GeneratedEnums.Direction.Direction* _First, GeneratedEnums.Direction.Direction* _Last, GeneratedEnums.Direction.Direction* _Dest, std.fe* _Al)
        {
            int num = (int) (((byte*) _Last) - ((byte*) _First));
            memmove((void*) _Dest, (void*) _First, (uint) num);
            return ((GeneratedEnums.Direction.Direction*) (((byte*) _Dest) + ((num >> 2) * 4)));
        }

        /// <summary>
        /// Same in-place construction as ehl on word 1 of std.fu, without returning the new
        /// element's address.
        /// </summary>
        internal static unsafe void elg(std.fu* b, ATL.fj* h)
        {
            gys((ATL.fj*) *(((int*)b) + 1), h);
            int num = *(((int*)b) + 1);
            *(((int*)b) + 1) = num + 4;
        }

        /// <summary>
        /// Same move-construct and 8-byte advance as ehv, applied to word 1 of std.fs, with nothing
        /// returned.
        /// </summary>
        internal static unsafe void eli(std.fs* b, std.fm* h)
        {
            std.fm* canvasesPtr = (std.fm*) *(((int*)b) + 1);
            *((int*) canvasesPtr) = 0;
            *(((int*)canvasesPtr) + 1) = 0;
            *((int*) canvasesPtr) = *((int*) h);
            *(((int*)canvasesPtr) + 1) = *(((int*)h) + 1);
            *((int*) h) = 0;
            *(((int*)h) + 1) = 0;
            *(((int*)b) + 1) = *(((int*)b) + 1) + 8;
        }

        /// <summary>
        /// Writes cx into the first int and cy into the second, then returns b.
        /// </summary>
        internal static unsafe CSize* dgt(CSize* b, int initCX, int initCY)
        {
            *((int*) b) = initCX;
            *(((int*)b) + 1) = initCY;
            return b;
        }

        /// <summary>
        /// Width is right minus left (words 2 and 0); it is negative for an unnormalized rectangle.
        /// </summary>
        internal static unsafe int elj(CRect* b) => 
            (*(((int*)b) + 2) - *((int*) b));

        /// <summary>
        /// Height is bottom minus top (words 3 and 1).
        /// </summary>
        internal static unsafe int elk(CRect* b) => 
            (*(((int*)b) + 3) - *(((int*)b) + 1));

        /// <summary>
        /// Swaps left with right and top with bottom when each pair is reversed, so elj and elk
        /// then return values of zero or more. For example, (10, 5, 2, 8) becomes (2, 5, 10, 8).
        /// </summary>
        internal static unsafe void ell(CRect* b)
        {
            if (*((int*) b) > *(((int*)b) + 2))
            {
                int num = *((int*) b);
                *((int*) b) = *(((int*)b) + 2);
                *(((int*)b) + 2) = num;
            }
            int num2 = *(((int*)b) + 1);
            int num3 = *(((int*)b) + 3);
            if (num2 > num3)
            {
                int num4 = num2;
                *(((int*)b) + 1) = num3;
                *(((int*)b) + 3) = num4;
            }
        }

        /// <summary>
        /// Writes left, top, right and bottom into words 0 to 3 and returns h.
        /// </summary>
        internal static unsafe CRect* elm(CRect* h, int l, int t, int r, int b)
        {
            *((int*) h) = l;
            *(((int*)h) + 1) = t;
            *(((int*)h) + 2) = r;
            *(((int*)h) + 3) = b;
            return h;
        }

        /// <summary>
        /// Overload with no coordinates, which zeroes all four words.
        /// </summary>
        internal static unsafe CRect* elm(CRect* b)
        {
            *((int*) b) = 0;
            *(((int*)b) + 1) = 0;
            *(((int*)b) + 2) = 0;
            *(((int*)b) + 3) = 0;
            return b;
        }

        internal static unsafe void elo(ICustomMessageBox* b)
        {
        }

        /// <summary>
        /// Returns b without copying anything; A_0 is not read.
        /// </summary>
        internal static unsafe ICustomMessageBox* elp(ICustomMessageBox* b, ICustomMessageBox* A_0) => 
            b;

        /// <summary>
        /// Bit 0 of A_0 decides whether the 4-byte block is released, and other bits are ignored. b
        /// is returned in both cases, so after a release it must not be dereferenced.
        /// </summary>
        internal static unsafe void* elq(ICustomMessageBox* b, uint A_0)
        {
            if ((A_0 & 1) != 0)
            {
                delete((void*) b, 4u);
            }
            return b;
        }

        /// <summary>
        /// Forwards to enb through the std.ne view of the same memory.
        /// </summary>
        internal static unsafe void els(std.nb* b)
        {
            enb((std.ne*) b);
        }

        /// <summary>
        /// Reads the message from byte 4 and a second string from byte 8. The string at byte 0 is
        /// taken only when gyw reports false, and null is passed otherwise. It also reads the icon
        /// handle from word 3 and the icon type from word 4, builds the managed box, and stores it
        /// through ene into the handle slot at byte 12 of b.
        /// </summary>
        internal static unsafe void elw(CCustomMessageBox* b, CustomMessageBoxData* data)
        {
            string message = dit((ATL.fj*) (((byte*) data) + 4));
            string text2 = dit((ATL.fj*) (((byte*) data) + 8));
            string data2 = !gyw((ATL.hv*) data) ? dit((ATL.fj*) data) : null;
            uint hicon = (uint) (*(((int*)data) + 3));
            // A zero handle means no icon. Any other value is wrapped with Icon.FromHandle.
            System.Drawing.Icon icon = (hicon != 0) ? System.Drawing.Icon.FromHandle((IntPtr) ((void*) hicon)) : null;
            SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox cb = new SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox(message, text2, data2, (SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBoxIconType) (*(((int*)data) + 4)), icon);
            ene((msclr.nc*) (((byte*)b) + 12), cb);
        }

        /// <summary>
        /// Closing is the default. When word 13 (byte 52) of b is nonzero, emn decides from the
        /// state at byte 16 and the clicked ButtonId instead.
        /// </summary>
        internal static unsafe void ema(CCustomMessageBox* b, object @object, SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBoxEventArgs eventArgs)
        {
            eventArgs.Close = true;
            if (*(((int*)b) + 13) != 0)
            {
                eventArgs.Close = emn((std.ne*) (((byte*)b) + 16), eventArgs.ButtonId);
            }
        }

        /// <summary>
        /// emc and emd both return the managed box through the GCHandle read in emp.
        /// </summary>
        internal static unsafe SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox emc(msclr.nc* b)
        {
            return emp((nf*) b);
        }

        internal static unsafe SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox emd(msclr.nc* b)
        {
            return emp((nf*) b);
        }

        /// <summary>
        /// Stores _right through ene and returns the slot, so calls can be chained.
        /// </summary>
        internal static unsafe msclr.nc* eme(msclr.nc* b, SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox _right)
        {
            ene(b, _right);
            return b;
        }

        /// <summary>
        /// Allocates a new normal GCHandle for _ptr and stores it in the word. Any handle already
        /// in the word is overwritten without being freed.
        /// </summary>
        internal static unsafe msclr.nc* emf(msclr.nc* b, SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox _ptr)
        {
            IntPtr ptr = (IntPtr) GCHandle.Alloc(_ptr);
            *((int*)b) = (int) ((void*) ptr);
            return b;
        }

        /// <summary>
        /// Creates the delegate proxy for pNativeTarget once, in the handle slot at byte 4; later
        /// calls return the same instance. The slot must already hold an allocated handle, such as
        /// one from emy, because emw only sets Target on it.
        /// </summary>
        internal static unsafe CCustomMessageBox.delegate_proxy_type emg(msclr.delegate_map.@internal.nd* b, CCustomMessageBox* pNativeTarget)
        {
            msclr.delegate_map.@internal.nd* proxyRoot = (msclr.delegate_map.@internal.nd*) (((byte*)b) + 4);
            if (emv((ng*) proxyRoot) == null)
            {
                emw((ng*) proxyRoot, new CCustomMessageBox.delegate_proxy_type(pNativeTarget));
            }
            return emv((ng*) proxyRoot);
        }

        /// <summary>
        /// Reports whether word 9 (byte 36) is nonzero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool emj(std.nb* b)
        {
            return (*(((int*)b) + 9) != 0);
        }

        /// <summary>
        /// The void pointer argument is not read; the call only forwards to enb and returns b.
        /// </summary>
        internal static unsafe std.nb* emk(std.nb* b, void* A_0)
        {
            enb((std.ne*) b);
            return b;
        }

        /// <summary>
        /// Clears the flag at word 9 that emj reads.
        /// </summary>
        internal static unsafe std.nb* eml(std.nb* b)
        {
            *(((int*)b) + 9) = 0;
            return b;
        }

        internal static unsafe void emm(std.ne* b)
        {
            enb(b);
        }

        /// <summary>
        /// Turns the stored word back into a GCHandle and returns its Target. The word must hold a
        /// handle allocated by emr or emf.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static unsafe SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox emp(nf* b)
        {
            IntPtr ptr = new IntPtr(*(((int*)b)));
            GCHandle handle = (GCHandle) ptr;
            return (SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox) handle.Target;
        }

        /// <summary>
        /// Frees the handle and zeroes the word, so the slot no longer refers to any handle.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
        internal static unsafe void emq(nf* b)
        {
            IntPtr ptr = new IntPtr(*(((int*)b)));
            GCHandle handle = (GCHandle) ptr;
            handle.Free();
            *(((int*)b)) = 0;
        }

        /// <summary>
        /// Allocates a handle for t and stores it in the word, overwriting any previous value.
        /// </summary>
        internal static unsafe nf* emr(nf* b, SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox t)
        {
            IntPtr ptr = (IntPtr) GCHandle.Alloc(t);
            *((int*)b) = (int) ((void*) ptr);
            return b;
        }

        /// <summary>
        /// True when the handle's target is not null; the handle itself must already be allocated.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool ems(msclr.nc* b)
        {
            return (emp((nf*) b) != null);
        }

        internal static unsafe msclr.nc* emt(msclr.nc* b, SnagitCommonDotNet.Utilities.MessageBoxes.CustomMessageBox _right)
        {
            ene(b, _right);
            return b;
        }

        /// <summary>
        /// Same handle-to-target read as emp, returning the delegate proxy held in the slot.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static unsafe CCustomMessageBox.delegate_proxy_type emu(ng* b)
        {
            IntPtr ptr = new IntPtr(*(((int*)b)));
            GCHandle handle = (GCHandle) ptr;
            return (CCustomMessageBox.delegate_proxy_type) handle.Target;
        }

        [System.Security.SecuritySafeCritical]
        internal static unsafe CCustomMessageBox.delegate_proxy_type emv(ng* b)
        {
            IntPtr ptr = new IntPtr(*(((int*)b)));
            GCHandle handle = (GCHandle) ptr;
            return (CCustomMessageBox.delegate_proxy_type) handle.Target;
        }

        /// <summary>
        /// Replaces the Target of the existing handle and keeps the same handle value; emg uses
        /// this to fill a handle created empty by emy.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
        internal static unsafe ng* emw(ng* b, CCustomMessageBox.delegate_proxy_type t)
        {
            IntPtr ptr = new IntPtr(*(((int*)b)));
            GCHandle handle = (GCHandle) ptr;
            handle.Target = t;
            return b;
        }

        /// <summary>
        /// Frees the proxy handle and zeroes the word, matching emq for the message box slot.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
        internal static unsafe void emx(ng* b)
        {
            IntPtr ptr = new IntPtr(*(((int*)b)));
            GCHandle handle = (GCHandle) ptr;
            handle.Free();
            *(((int*)b)) = 0;
        }

        /// <summary>
        /// Allocates a handle with a null target, so emv returns null until emw assigns a proxy;
        /// emg depends on this.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough, System.Security.SecuritySafeCritical]
        internal static unsafe ng* emy(ng* b)
        {
            IntPtr ptr = (IntPtr) GCHandle.Alloc(null);
            *(((int*)b)) = (int) ((void*) ptr);
            return b;
        }
    }
}
