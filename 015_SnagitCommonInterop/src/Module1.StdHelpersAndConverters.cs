/*
 * These helpers handle native memory: two-word handle moves, pointer dereferences, small-string
 * buffer access, a byte allocator, and converters between managed view-model objects and native
 * structs. Each move copies the 32-bit words at offsets 0 and 4 into dest and zeroes the source.
 * The matching dereference helper reads word 0 of the same pair back as an interface pointer, so
 * all layouts here assume 4-byte pointers. Each managed-to-native converter allocates a fixed-size
 * block with @new, runs that type's constructor on it, and passes it to the ehd overload that
 * writes the fields. The reverse ehe/ehf overloads read fields back at the same offsets.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The words are copied as they are and no reference count changes, so whatever the pair owned
    /// now belongs to dest. Any earlier content of dest is overwritten, so dest should hold nothing
    /// that still needs releasing. Example: source {p, r} and dest {q, s} end as dest {p, r},
    /// source {0, 0}.
    /// </summary>
    internal static unsafe void ebe(std.kg* dest, std.kg* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    /// <summary>
    /// The same address comes back; nothing at that address is copied or moved.
    /// </summary>
    internal static unsafe std.iy* ebg(std.iy* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same two-word move as ebe. Word 0 of a std.kh is what edz later returns as the controller
    /// pointer, so after this move edz on the source yields null.
    /// </summary>
    internal static unsafe void ebh(std.kh* dest, std.kh* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.ix* ebj(std.ix* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.ki; eeb reads word 0 of this pair, which is null in the source once the
    /// move is done.
    /// </summary>
    internal static unsafe void ebk(std.ki* dest, std.ki* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.iw* ebm(std.iw* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kj, whose word 0 eed dereferences.
    /// </summary>
    internal static unsafe void ebn(std.kj* dest, std.kj* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.iv* ebp(std.iv* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kk, whose word 0 eef dereferences.
    /// </summary>
    internal static unsafe void ebq(std.kk* dest, std.kk* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.iu* ebs(std.iu* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kl, whose word 0 eeh dereferences.
    /// </summary>
    internal static unsafe void ebt(std.kl* dest, std.kl* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.it* ebv(std.it* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.km, whose word 0 eej dereferences.
    /// </summary>
    internal static unsafe void ebw(std.km* dest, std.km* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.ir* eby(std.ir* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kn, whose word 0 eel dereferences.
    /// </summary>
    internal static unsafe void ebz(std.kn* dest, std.kn* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.iq* ecb(std.iq* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.ko, whose word 0 een dereferences.
    /// </summary>
    internal static unsafe void ecc(std.ko* dest, std.ko* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.ip* ece(std.ip* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kp, whose word 0 eep dereferences.
    /// </summary>
    internal static unsafe void ecf(std.kp* dest, std.kp* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.jb* ech(std.jb* _Arg)
    {   // return its argument
        return _Arg;
    }

    internal static unsafe void eci(std.kq* dest, std.kq* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.io* eck(std.io* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kr, whose word 0 ees dereferences.
    /// </summary>
    internal static unsafe void ecl(std.kr* dest, std.kr* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.im* ecn(std.im* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.ks, whose word 0 eeu dereferences.
    /// </summary>
    internal static unsafe void eco(std.ks* dest, std.ks* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.il* ecq(std.il* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kt, whose word 0 eew dereferences.
    /// </summary>
    internal static unsafe void ecr(std.kt* dest, std.kt* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.ik* ect(std.ik* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.ku, whose word 0 eey dereferences.
    /// </summary>
    internal static unsafe void ecu(std.ku* dest, std.ku* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.ij* ecw(std.ij* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kv, whose word 0 efa dereferences.
    /// </summary>
    internal static unsafe void ecx(std.kv* dest, std.kv* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    internal static unsafe std.ii* ecz(std.ii* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Same move for std.kw, whose word 0 efc dereferences.
    /// </summary>
    internal static unsafe void eda(std.kw* dest, std.kw* source)
    {   // take over pointer and offset, leaving the source empty
        *(int*)dest = *(int*)source;
        *(int*)((byte*)dest + 4) = *(int*)((byte*)source + 4);
        *(int*)source = 0;
        *(int*)((byte*)source + 4) = 0;
    }

    /// <summary>
    /// Both words are zeroed, which is the same state the two-word moves leave in their source.
    /// </summary>
    internal static unsafe std.kz* edd(std.kz* self)
    {   // default construct
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Same all-zero result as edd: word 0 and word 4 are both 0.
    /// </summary>
    internal static unsafe std.ky* ede(std.ky* self)
    {   // construct from [0, 0)
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Only word 0 is written. Whatever follows the pointer in std.lv keeps its earlier bytes.
    /// </summary>
    internal static unsafe std.lv* edj(std.lv* self, GeneratedClasses.CShowMessageResult* _Ptr_)
    {   // construct from _Ptr_, no count
        *(GeneratedClasses.CShowMessageResult**)self = _Ptr_;
        return self;
    }

    /// <summary>
    /// As with edj, only the pointer word is set.
    /// </summary>
    internal static unsafe std.lx* edo(std.lx* self, GeneratedClasses.COfflineActivationDialogResult* _Ptr_)
    {   // construct from _Ptr_, no count
        *(GeneratedClasses.COfflineActivationDialogResult**)self = _Ptr_;
        return self;
    }

    /// <summary>
    /// As with edj, only the pointer word is set.
    /// </summary>
    internal static unsafe std.lz* edt(std.lz* self, GeneratedClasses.CStringListContainer* _Ptr_)
    {   // construct from _Ptr_, no count
        *(GeneratedClasses.CStringListContainer**)self = _Ptr_;
        return self;
    }

    /// <summary>
    /// Word 0 of the pair is read as the interface pointer. Word 4 is ignored, and a pair that was
    /// moved out of or zeroed yields null.
    /// </summary>
    internal static unsafe GeneratedClasses.IAboutDialogController* edv(std.kf* source)
    {   // dereference
        return *(GeneratedClasses.IAboutDialogController**)source;
    }

    /// <summary>
    /// Reads the word that ebe hands over, so calling this on a moved-out source returns null.
    /// </summary>
    internal static unsafe GeneratedClasses.IRedirect* edx(std.kg* source)
    {   // dereference
        return *(GeneratedClasses.IRedirect**)source;
    }

    internal static unsafe GeneratedClasses.IIPCNotifyController* edz(std.kh* source)
    {   // dereference
        return *(GeneratedClasses.IIPCNotifyController**)source;
    }

    internal static unsafe GeneratedClasses.IAppUtilsController* eeb(std.ki* source)
    {   // dereference
        return *(GeneratedClasses.IAppUtilsController**)source;
    }

    internal static unsafe GeneratedClasses.ICrashInNativeController* eed(std.kj* source)
    {   // dereference
        return *(GeneratedClasses.ICrashInNativeController**)source;
    }

    internal static unsafe GeneratedClasses.ICrashInInteropController* eef(std.kk* source)
    {   // dereference
        return *(GeneratedClasses.ICrashInInteropController**)source;
    }

    internal static unsafe GeneratedClasses.IObsaDexIdentityWrapperController* eeh(std.kl* source)
    {   // dereference
        return *(GeneratedClasses.IObsaDexIdentityWrapperController**)source;
    }

    internal static unsafe GeneratedClasses.IRegistrationManager* eej(std.km* source)
    {   // dereference
        return *(GeneratedClasses.IRegistrationManager**)source;
    }

    internal static unsafe GeneratedClasses.ILicensingWrapperController* eel(std.kn* source)
    {   // dereference
        return *(GeneratedClasses.ILicensingWrapperController**)source;
    }

    internal static unsafe GeneratedClasses.ISignInContextController* een(std.ko* source)
    {   // dereference
        return *(GeneratedClasses.ISignInContextController**)source;
    }

    internal static unsafe GeneratedClasses.IBuiltInOutputHandler* eep(std.kp* source)
    {   // dereference
        return *(GeneratedClasses.IBuiltInOutputHandler**)source;
    }

    internal static unsafe GeneratedClasses.IImportController* ees(std.kr* source)
    {   // dereference
        return *(GeneratedClasses.IImportController**)source;
    }

    internal static unsafe GeneratedClasses.IOutputController* eeu(std.ks* source)
    {   // dereference
        return *(GeneratedClasses.IOutputController**)source;
    }

    internal static unsafe GeneratedClasses.ITrackerbirdController* eew(std.kt* source)
    {   // dereference
        return *(GeneratedClasses.ITrackerbirdController**)source;
    }

    internal static unsafe GeneratedClasses.IVideoFromImagesController* eey(std.ku* source)
    {   // dereference
        return *(GeneratedClasses.IVideoFromImagesController**)source;
    }

    internal static unsafe GeneratedClasses.IFeatureSwitchController* efa(std.kv* source)
    {   // dereference
        return *(GeneratedClasses.IFeatureSwitchController**)source;
    }

    internal static unsafe GeneratedClasses.IProgramOutputManagerController* efc(std.kw* source)
    {   // dereference
        return *(GeneratedClasses.IProgramOutputManagerController**)source;
    }

    internal static unsafe void efe(std.lu* self)
    {   // call destructor
    }

    internal static unsafe void efg(std.lw* self)
    {   // call destructor
    }

    internal static unsafe void efi(std.ly* self)
    {   // call destructor
    }

    /// <summary>
    /// The object pointer goes at offset 0 and the control block pointer at offset 4. Neither count
    /// is incremented here, so the caller passes in a reference it already holds. A control block
    /// made by efo starts with both counts at 1.
    /// </summary>
    internal static unsafe void efj(std.jb* self, GeneratedClasses.CStringListContainer* _Px, std._Ref_count_base* _Rx)
    {   // construct from pointer and ref count
        *(GeneratedClasses.CStringListContainer**)self = _Px;
        *(std._Ref_count_base**)((byte*)self + 4) = _Rx;
    }

    /// <summary>
    /// Same two-pointer layout as efj; no count is touched.
    /// </summary>
    internal static unsafe void efk(std.jd* self, GeneratedClasses.COfflineActivationDialogResult* _Px, std._Ref_count_base* _Rx)
    {   // construct from pointer and ref count
        *(GeneratedClasses.COfflineActivationDialogResult**)self = _Px;
        *(std._Ref_count_base**)((byte*)self + 4) = _Rx;
    }

    /// <summary>
    /// Same two-pointer layout as efj; no count is touched.
    /// </summary>
    internal static unsafe void efl(std.je* self, GeneratedClasses.CShowMessageResult* _Px, std._Ref_count_base* _Rx)
    {   // construct from pointer and ref count
        *(GeneratedClasses.CShowMessageResult**)self = _Px;
        *(std._Ref_count_base**)((byte*)self + 4) = _Rx;
    }

    /// <summary>
    /// Null is returned for every typeInfo, so a deleter lookup through this control block never
    /// finds one.
    /// </summary>
    internal static unsafe void* efm(std._Ref_count_base* self, type_info* typeInfo)
    {   // get deleter
        return null;
    }

    internal static unsafe void efn(std._Ref_count_base* self)
    {
    }

    /// <summary>
    /// The two 32-bit counters at offsets 4 and 8 both start at 1, one for the single new owner and
    /// one for the block itself. Word 0 is left as it was.
    /// </summary>
    internal static unsafe std._Ref_count_base* efo(std._Ref_count_base* self)
    {   // construct
        *(int*)((byte*)self + 4) = 1;
        *(int*)((byte*)self + 8) = 1;
        return self;
    }

    internal static unsafe sbyte** efp(sbyte** _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Only the pointer value is copied; the characters it points to are shared, not duplicated.
    /// </summary>
    internal static unsafe void efq(sbyte** _Obj, sbyte** _Val)
    {   // assign pointer *_Val to *_Obj
        *_Obj = *_Val;
    }

    internal static uint efr(uint _Count)
    {   // clamp difference to size_t range
        return _Count;
    }

    /// <summary>
    /// allocator is never read, and because elements are sbyte the block is _Count bytes long.
    /// </summary>
    internal static unsafe sbyte* efs(std.gv* allocator, uint _Count)
    {   // allocate storage for _Count elements
        void* memory;
        // The path depends only on size. Example: _Count 5000 is at or above 4096 and goes to dec,
        // 10 goes to @new, and 0 returns null without calling either.
        if (_Count >= 4096u)
            memory = dec(_Count);
        else if (_Count != 0u)
            memory = @new(_Count);
        else
            memory = null;
        return (sbyte*)memory;
    }

    /// <summary>
    /// The bound is the full uint range whatever allocator is passed.
    /// </summary>
    internal static unsafe uint efu(std.gv* allocator)
    {   // get maximum size for object
        return uint.MaxValue;
    }

    /// <summary>
    /// The object's own address is reinterpreted as the allocator; nothing inside std.gx is read.
    /// </summary>
    internal static unsafe std.gv* efv(std.gx* self)
    {   // return address of mutable allocator object
        return (std.gv*)self;
    }

    internal static unsafe std.gv* efw(std.eu* self)
    {   // return address of non-const allocator object
        return (std.gv*)self;
    }

    /// <summary>
    /// This is int.MaxValue, half of the bound efu reports, so a length from here always fits a
    /// signed 32-bit int.
    /// </summary>
    internal static unsafe uint efx(std.eu* self)
    {   // return maximum possible length of generated string
        return 2147483647u;
    }

    internal static unsafe std.gv* efz(std.gv* self)
    {   // get generic typed allocator
        return self;
    }

    /// <summary>
    /// Placement form: no memory is obtained, and size and placement are ignored. The caller's
    /// address is returned for in-place construction.
    /// </summary>
    internal static unsafe void* @new(uint size, void* where, v.__clr_placement_new_t placement)
    {
        return where;
    }

    internal static unsafe std.gv* egb(std.gv* _Arg)
    {   // return its argument
        return _Arg;
    }

    /// <summary>
    /// Zeroing word 0 of the buffer/pointer union gives an empty inline string (first byte 0) or,
    /// if read as a pointer, null.
    /// </summary>
    internal static unsafe std.hj._Bxty* egc(std.hj._Bxty* self)
    {   // construct
        *(int*)self = 0;
        return self;
    }

    internal static unsafe std.gv* egf(std.gv* _Arg)
    {   // return its argument
        return _Arg;
    }

    internal static unsafe std.hj* egg(std.hj* _Val)
    {   // return its argument
        return _Val;
    }

    internal static unsafe std.hj* egh(std.hj* _Val)
    {   // return its argument
        return _Val;
    }

    /// <summary>
    /// The slot's own address is returned, not the pointer stored in it.
    /// </summary>
    internal static unsafe void* egj(sbyte** _It)
    {   // return base value
        return (void*)_It;
    }

    internal static unsafe sbyte** egk(sbyte** _Val)
    {   // return its argument
        return _Val;
    }

    internal static unsafe sbyte** egl(sbyte** _Arg)
    {   // return its argument
        return _Arg;
    }

    internal static unsafe void egm(sbyte** _Obj, sbyte** _Val)
    {   // assign pointer *_Val to *_Obj
        *_Obj = *_Val;
    }

    internal static unsafe void egn(std.eu* self, std.eu* _Right)
    {
    }

    /// <summary>
    /// Length at offset 16 becomes 0 and capacity at offset 20 becomes 15, the inline limit, so eha
    /// and egr now treat the characters as inline. Writing 0 at offset 0 ends the inline buffer
    /// right away. A heap block referenced before the call is left untouched.
    /// </summary>
    internal static unsafe void egp(std.eu* self)
    {   // empty the string
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 20) = 15;
        *(sbyte*)self = 0;
    }

    /// <summary>
    /// Capacity at offset 20 picks the storage. At 15 or less the 16-byte inline buffer starting at
    /// offset 0 holds the text; at 16 or more, offset 0 holds a heap pointer. Example: capacity 15
    /// returns self, capacity 31 returns the pointer stored at self.
    /// </summary>
    internal static unsafe sbyte* egr(std.hj* self)
    {   // return pointer to mutable data buffer
        sbyte* s = (sbyte*)self;
        if (*(uint*)((byte*)self + 20) >= 16u)
            s = *(sbyte**)self;
        return s;
    }

    /// <summary>
    /// Uses the same capacity test as egr, then adds _Off. _Off is not compared with the length at
    /// offset 16, so the caller must keep it within the buffer.
    /// </summary>
    internal static unsafe sbyte* egs(std.eu* self, uint _Off)
    {   // return pointer to mutable data buffer at offset
        sbyte* s = (sbyte*)self;
        if (*(uint*)((byte*)self + 20) >= 16u)
            s = *(sbyte**)self;
        return s + (int)_Off;
    }

    internal static unsafe void egt(std.hj._Bxty* self)
    {   // destroy
    }

    internal static unsafe void egu(std.hj* self)
    {   // destroy the object
    }

    internal static unsafe void egv(std.gx* self)
    {   // destroy
    }

    internal static unsafe std.gv* hdr(std.gx* self)
    {   // return address of mutable allocator object
        return (std.gv*)self;
    }

    internal static unsafe std.gv* hds(std.eu* self)
    {   // return address of mutable allocator object
        return (std.gv*)self;
    }

    internal static unsafe void egw(sbyte** _Obj)
    {   // call destructor
    }

    internal static unsafe void efy(
        sbyte* _Left,   // pointer to destination
        sbyte* _Right)  // pointer to source
    {   // assign character
        *_Left = *_Right;
    }

    /// <summary>
    /// Uses the same threshold as egr. The U1 marshaling makes the result a one-byte value for
    /// native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool eha(std.hj* self)
    {   // return true only if the heap buffer is in use
        return *(uint*)((byte*)self + 20) >= 16u;
    }

    internal static unsafe sbyte* ehb(sbyte* _Ptr)
    {   // return its argument
        return _Ptr;
    }

    /// <summary>
    /// A 12-byte block is allocated and constructed by cje. If cje throws, the block is freed with
    /// the same size and the exception is rethrown, so no half-built object is returned. On success
    /// the block and source go to ehd.
    /// </summary>
    internal static unsafe GeneratedClasses.COfflineActivationDialogResult* ehc(IdentityIntegration.UI.OfflineActivationDialogResult source)
    {
        GeneratedClasses.COfflineActivationDialogResult* dest;
        if (source == null) return null;
        dest = (GeneratedClasses.COfflineActivationDialogResult*)@new(12u);
        try
        {
            // When @new returns null, construction is skipped and null is what reaches ehd.
            dest = dest != null ? cje(dest) : null;
        }
        catch
        {
            delete(dest, 12u);
            throw;
        }
        return ehd(source, dest);
    }

    /// <summary>
    /// No fields are read. A non-null source only decides between a fresh default object and null.
    /// </summary>
    internal static unsafe IdentityIntegration.UI.OfflineActivationDialogResult ehe(GeneratedClasses.COfflineActivationDialogResult* source)
    {
        if (source == null) return null;
        return new IdentityIntegration.UI.OfflineActivationDialogResult();
    }

    /// <summary>
    /// dest comes back unchanged whether or not source is null.
    /// </summary>
    internal static unsafe IdentityIntegration.UI.OfflineActivationDialogResult ehf(GeneratedClasses.COfflineActivationDialogResult* source, IdentityIntegration.UI.OfflineActivationDialogResult dest)
    {
        if (source == null) return dest;
        return dest;
    }

    /// <summary>
    /// The 20-byte block has a leading word that the converters never write, followed by four
    /// 4-byte channels. cji constructs it, and it is freed with the same size if cji throws.
    /// </summary>
    internal static unsafe GeneratedClasses.CInteropColor* ehc(SnagitCommonDotNet.InteropColor source)
    {
        GeneratedClasses.CInteropColor* dest;
        if (source == null) return null;
        dest = (GeneratedClasses.CInteropColor*)@new(20u);
        try
        {
            dest = dest != null ? cji(dest) : null;
        }
        catch
        {
            delete(dest, 20u);
            throw;
        }
        return ehd(source, dest);
    }

    /// <summary>
    /// Channels are stored in alpha, red, green, blue order. Example: Alpha 255, Red 10, Green 20,
    /// Blue 30 land at offsets 4, 8, 12, 16. dest is written without a null check, so it must point
    /// to a full 20-byte object.
    /// </summary>
    internal static unsafe GeneratedClasses.CInteropColor* ehd(SnagitCommonDotNet.InteropColor source, GeneratedClasses.CInteropColor* dest)
    {
        if (source == null) return dest;
        *(int*)((byte*)dest + 4) = source.Alpha;
        *(int*)((byte*)dest + 8) = source.Red;
        *(int*)((byte*)dest + 12) = source.Green;
        *(int*)((byte*)dest + 16) = source.Blue;
        return dest;
    }

    /// <summary>
    /// A default object is built and filled by ehf, so both native-to-managed paths read the same
    /// offsets.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.InteropColor ehe(GeneratedClasses.CInteropColor* source)
    {
        if (source == null) return null;
        return ehf(source, new SnagitCommonDotNet.InteropColor());
    }

    /// <summary>
    /// This mirrors ehd offset for offset, so a round trip keeps all four channel values.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.InteropColor ehf(GeneratedClasses.CInteropColor* source, SnagitCommonDotNet.InteropColor dest)
    {
        if (source == null) return dest;
        dest.Alpha = *(int*)((byte*)source + 4);
        dest.Red = *(int*)((byte*)source + 8);
        dest.Green = *(int*)((byte*)source + 12);
        dest.Blue = *(int*)((byte*)source + 16);
        return dest;
    }

    /// <summary>
    /// The runtime type is checked first, so an object of a listed derived type gets that type's
    /// larger native layout. The result is then cast back to the base pointer, and a pointer cast
    /// moves no address. That relies on the base fields sitting at the start of each derived
    /// layout, as every derived ehd shown does by writing the base flags at offsets 4 and 5.
    /// </summary>
    internal static unsafe GeneratedClasses.CViewModelBase* ehc(WPFCommonViewModel.ViewModel.ViewModelBase source)
    {
        if (source == null) return null;
        if (source is SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings) return (GeneratedClasses.CViewModelBase*)ehc(source as SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettings) return (GeneratedClasses.CViewModelBase*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettings);
        if (source is SnagitCommonDotNet.EffectVms.CaptionOptions) return (GeneratedClasses.CViewModelBase*)ehc(source as SnagitCommonDotNet.EffectVms.CaptionOptions);
        if (source is SnagitCommonDotNet.EffectVms.EffectColorReplacement) return (GeneratedClasses.CViewModelBase*)ehc(source as SnagitCommonDotNet.EffectVms.EffectColorReplacement);
        // An object that is none of the four listed types gets the plain 8-byte base layout: a
        // leading word plus two one-byte flags.
        GeneratedClasses.CViewModelBase* dest = (GeneratedClasses.CViewModelBase*)@new(8u);
        try
        {
            dest = dest != null ? cjm(dest) : null;
        }
        catch
        {
            delete(dest, 8u);
            throw;
        }
        return ehd(source, dest);
    }

    /// <summary>
    /// A C# bool stored through a bool pointer takes one byte, so the two flags fit at offsets 4
    /// and 5.
    /// </summary>
    internal static unsafe GeneratedClasses.CViewModelBase* ehd(WPFCommonViewModel.ViewModel.ViewModelBase source, GeneratedClasses.CViewModelBase* dest)
    {
        if (source == null) return dest;
        *(bool*)((byte*)dest + 4) = source.UseAssertMessages;
        *(bool*)((byte*)dest + 5) = source.ThrowOnInvalidPropertyName;
        return dest;
    }

    /// <summary>
    /// Nothing is copied back from native memory; dest is returned as passed.
    /// </summary>
    internal static unsafe WPFCommonViewModel.ViewModel.ViewModelBase ehf(GeneratedClasses.CViewModelBase* source, WPFCommonViewModel.ViewModel.ViewModelBase dest)
    {
        if (source == null) return dest;
        return dest;
    }

    /// <summary>
    /// A 24-byte block is allocated, constructed by cjq, and freed with that same size if cjq
    /// throws.
    /// </summary>
    internal static unsafe GeneratedClasses.CProgramOutputSettings* ehc(SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings source)
    {
        GeneratedClasses.CProgramOutputSettings* dest;
        if (source == null) return null;
        dest = (GeneratedClasses.CProgramOutputSettings*)@new(24u);
        try
        {
            dest = dest != null ? cjq(dest) : null;
        }
        catch
        {
            delete(dest, 24u);
            throw;
        }
        return ehd(source, dest);
    }

    /// <summary>
    /// Builds a default object and lets ehf fill it, so only the fields ehf reads change.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings ehe(GeneratedClasses.CProgramOutputSettings* source)
    {
        if (source == null) return null;
        return ehf(source, new SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings());
    }

    /// <summary>
    /// The three string properties come through dit from the objects at offsets 8, 12 and 16. The
    /// three flags at offsets 20, 21 and 22 are single bytes, and any nonzero byte reads as true.
    /// Example: byte 0x02 at offset 21 sets IsVideoOutput to true.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings ehf(GeneratedClasses.CProgramOutputSettings* source, SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings dest)
    {
        if (source == null) return dest;
        dest.Executable = dit((ATL.fj*)((byte*)source + 8));
        dest.DisplayName = dit((ATL.fj*)((byte*)source + 12));
        dest.Parameters = dit((ATL.fj*)((byte*)source + 16));
        dest.IsImageOutput = *((byte*)source + 20) != 0;
        dest.IsVideoOutput = *((byte*)source + 21) != 0;
        dest.IsAnimatedGIFOutput = *((byte*)source + 22) != 0;
        return dest;
    }

    /// <summary>
    /// Fifteen derived types are tested in order and the first match wins, so a subclass of a
    /// listed type is converted by that type's overload. Only a plain EffectSettings or an unlisted
    /// subclass falls through to the 12-byte base layout below.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettings* ehc(SnagitCommonDotNet.EffectVms.EffectSettings source)
    {
        if (source == null) return null;
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsBorder) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsBorder);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsCaption) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsCaption);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsEdge) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsEdge);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsFilter) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsFilter);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsRotation) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsRotation);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsScale) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsScale);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsShadow) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsShadow);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsTrim) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsTrim);
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsWatermark) return (GeneratedClasses.CEffectSettings*)ehc(source as SnagitCommonDotNet.EffectVms.EffectSettingsWatermark);
        // The 12 bytes are a leading word, the two base flags at offsets 4 and 5, and the effect
        // type at offset 8.
        GeneratedClasses.CEffectSettings* dest = (GeneratedClasses.CEffectSettings*)@new(12u);
        try
        {
            dest = dest != null ? cju(dest) : null;
        }
        catch
        {
            delete(dest, 12u);
            throw;
        }
        return ehd(source, dest);
    }

    /// <summary>
    /// EffectType is stored as its int value. The derived ehd overloads repeat these three writes
    /// themselves instead of calling this one, so a layout change here must be copied into each of
    /// them.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettings* ehd(SnagitCommonDotNet.EffectVms.EffectSettings source, GeneratedClasses.CEffectSettings* dest)
    {
        if (source == null) return dest;
        *(int*)((byte*)dest + 8) = (int)source.EffectType;
        *(bool*)((byte*)dest + 4) = ((WPFCommonViewModel.ViewModel.ViewModelBase)source).UseAssertMessages;
        *(bool*)((byte*)dest + 5) = ((WPFCommonViewModel.ViewModel.ViewModelBase)source).ThrowOnInvalidPropertyName;
        return dest;
    }

    /// <summary>
    /// Nothing is read back; dest is returned as passed, even when source is non-null.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettings ehf(GeneratedClasses.CEffectSettings* source, SnagitCommonDotNet.EffectVms.EffectSettings dest)
    {
        if (source == null) return dest;
        return dest;
    }

    /// <summary>
    /// The 16 bytes are the 12-byte effect base plus Resolution at offset 12.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsImageResolution* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution source)
    {
        GeneratedClasses.CEffectSettingsImageResolution* dest;
        if (source == null) return null;
        dest = (GeneratedClasses.CEffectSettingsImageResolution*)@new(16u);
        try
        {
            dest = dest != null ? cjy(dest) : null;
        }
        catch
        {
            delete(dest, 16u);
            throw;
        }
        return ehd(source, dest);
    }

    /// <summary>
    /// The derived field is written first, then the same three base writes as the EffectSettings
    /// ehd, at the same offsets.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsImageResolution* ehd(SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution source, GeneratedClasses.CEffectSettingsImageResolution* dest)
    {
        if (source == null) return dest;
        *(int*)((byte*)dest + 12) = source.Resolution;
        *(int*)((byte*)dest + 8) = (int)((SnagitCommonDotNet.EffectVms.EffectSettings)source).EffectType;
        *(bool*)((byte*)dest + 4) = ((WPFCommonViewModel.ViewModel.ViewModelBase)source).UseAssertMessages;
        *(bool*)((byte*)dest + 5) = ((WPFCommonViewModel.ViewModel.ViewModelBase)source).ThrowOnInvalidPropertyName;
        return dest;
    }

    /// <summary>
    /// Only Resolution is read back. The effect type and base flags keep whatever the new object's
    /// constructor set.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution ehe(GeneratedClasses.CEffectSettingsImageResolution* source)
    {
        if (source == null) return null;
        SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution dest = new SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution();
        dest.Resolution = *(int*)((byte*)source + 12);
        return dest;
    }

    /// <summary>
    /// Reads the same offset as ehe but fills the caller's object; other properties of dest are
    /// left untouched.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution ehf(GeneratedClasses.CEffectSettingsImageResolution* source, SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution dest)
    {
        if (source == null) return dest;
        dest.Resolution = *(int*)((byte*)source + 12);
        return dest;
    }

    /// <summary>
    /// The 20 bytes are the 12-byte effect base, Size at offset 12 and Direction at offset 16.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsPageCurl* ehc(SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl source)
    {
        GeneratedClasses.CEffectSettingsPageCurl* dest;
        if (source == null) return null;
        dest = (GeneratedClasses.CEffectSettingsPageCurl*)@new(20u);
        try
        {
            dest = dest != null ? ckc(dest) : null;
        }
        catch
        {
            delete(dest, 20u);
            throw;
        }
        return ehd(source, dest);
    }

    /// <summary>
    /// Direction is stored as its underlying int. Example: an enum value of 2 becomes the int 2 at
    /// offset 16.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsPageCurl* ehd(SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl source, GeneratedClasses.CEffectSettingsPageCurl* dest)
    {
        if (source == null) return dest;
        *(int*)((byte*)dest + 12) = source.Size;
        *(int*)((byte*)dest + 16) = (int)source.Direction;
        *(int*)((byte*)dest + 8) = (int)((SnagitCommonDotNet.EffectVms.EffectSettings)source).EffectType;
        *(bool*)((byte*)dest + 4) = ((WPFCommonViewModel.ViewModel.ViewModelBase)source).UseAssertMessages;
        *(bool*)((byte*)dest + 5) = ((WPFCommonViewModel.ViewModel.ViewModelBase)source).ThrowOnInvalidPropertyName;
        return dest;
    }

    /// <summary>
    /// The int at offset 16 is cast straight to Direction with no range check. Under C# enum rules,
    /// a value matching no declared member is kept as an unnamed Direction value.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl ehe(GeneratedClasses.CEffectSettingsPageCurl* source)
    {
        if (source == null) return null;
        SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl dest = new SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl();
        dest.Size = *(int*)((byte*)source + 12);
        dest.Direction = (WPFCommonControls.Direction)(*(int*)((byte*)source + 16));
        return dest;
    }

    /// <summary>
    /// Performs the same two reads as ehe but into the caller's object, so the effect type and base
    /// flags of dest stay as they were.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl ehf(GeneratedClasses.CEffectSettingsPageCurl* source, SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl dest)
    {
        if (source == null) return dest;
        dest.Size = *(int*)((byte*)source + 12);
        dest.Direction = (WPFCommonControls.Direction)(*(int*)((byte*)source + 16));
        return dest;
    }
}
