/*
 * Provides low-level helpers for native containers, strings and interop objects. They work on raw
 * memory at fixed byte offsets and store pointers as 32-bit ints. Vector helpers use a block of
 * three pointers (start at 0, write position at 4, limit at 8) and copy, move, count and advance
 * elements of 4 bytes (strings, directions) or 8 bytes (object-plus-count pairs). Wide-string
 * helpers read a size at offset 16 and a capacity at offset 20 to decide whether the characters
 * sit inline or behind a pointer, and allocation helpers size, overflow-check and align requests.
 * Dialog helpers keep a managed ScreencastInfoDialog and a delegate proxy reachable through
 * GCHandles stored in native memory; each handle must be allocated before its target is set or
 * read, and freed once.
 */
namespace SnagitCommonInterop;

using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using GeneratedEnums.Direction;

internal partial class Module1
{
    /// <summary>
    /// Counts 4-byte elements between the pointer at offset 0 and the one at offset 8. For example,
    /// start 0x1000 and limit 0x1010 give 16 &gt;&gt; 2 = 4.
    /// </summary>
    internal static unsafe uint daz(std.CStringVectorData* self)
    {
        return (uint)(*(int*)((nint)self + 8) - *(int*)self >> 2);
    }

    /// <summary>
    /// Returns a fixed limit and never reads the allocator. 1073741823 is the largest count whose
    /// 4-byte size still fits in 32 bits: 1073741823 * 4 = 4294967292, while one more wraps to
    /// zero. dcr rejects counts above this same value.
    /// </summary>
    internal static unsafe uint dba(std.CStringAllocator* allocator)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Same count as daz for the direction vector: the bytes from offset 0 to offset 8, divided by
    /// 4.
    /// </summary>
    internal static unsafe uint dbb(std.DirectionVectorData* self)
    {
        return (uint)(*(int*)((nint)self + 8) - *(int*)self >> 2);
    }

    internal static unsafe uint dbc(std.DirectionAllocator* allocator)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Counts 8-byte elements, so the byte difference is shifted right by 3; 24 bytes give 3
    /// elements.
    /// </summary>
    internal static unsafe uint dbd(std.SharedPtrVectorData* self)
    {
        return (uint)(*(int*)((nint)self + 8) - *(int*)self >> 3);
    }

    /// <summary>
    /// 536870911 * 8 = 4294967288 still fits in 32 bits, and one more element would wrap, so this
    /// is the count limit for 8-byte elements.
    /// </summary>
    internal static unsafe uint dbe(std.SharedPtrAllocator* allocator)
    {
        return 536870911u;
    }

    /// <summary>
    /// Appends by copy-constructing the string through gys in the slot at the write pointer (offset
    /// 4), then moves that pointer forward by one 4-byte element. There is no room check here, so
    /// the caller must ensure the write pointer is below the limit at offset 8.
    /// </summary>
    internal static unsafe void dbf(std.CStringVector* self, ATL.CStringW* value)
    {
        gys((ATL.CStringW*)(*(int*)((nint)self + 4)), value);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
    }

    /// <summary>
    /// Identity conversion: returns the pointer it is given.
    /// </summary>
    internal static unsafe Direction* dbg(GeneratedEnums.Direction.Direction* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Moves the range [_First, _Last) to _Dest with memmove, so overlapping ranges are handled,
    /// and returns the end of the written range. For example, 3 directions span 12 bytes, so the
    /// result is _Dest + 12. An empty range copies nothing and returns _Dest.
    /// </summary>
    internal static unsafe Direction* dbh(GeneratedEnums.Direction.Direction* _First, Direction* _Last, Direction* _Dest)
    {
        uint amount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, amount);
        return (Direction*)((int)amount + (nint)_Dest);
    }

    /// <summary>
    /// Reads the pointer stored at _Val as a 32-bit value.
    /// </summary>
    internal static unsafe GeneratedEnums.Direction.Direction* dbi(Direction** _Val)
    {
        return (Direction*)(*(int*)_Val);
    }

    /// <summary>
    /// Element distance between two string pointers: the byte difference &gt;&gt; 2, so 8 bytes
    /// apart gives 2. The result is negative when _Last comes before _First.
    /// </summary>
    internal static unsafe int dbl(ATL.CStringW* _First, ATL.CStringW* _Last)
    {
        return (int)((nint)_Last - (nint)_First >> 2);
    }

    /// <summary>
    /// Steps _Off 4-byte elements from _First; an offset of 3 lands 12 bytes later, and a negative
    /// offset moves backwards.
    /// </summary>
    internal static unsafe ATL.CStringW* dbm(ATL.CStringW* _First, int _Off)
    {
        return (ATL.CStringW*)(_Off * 4 + (nint)_First);
    }

    /// <summary>
    /// Copies the strings one at a time through gyq instead of copying raw bytes. The destination
    /// advances in step, and its end is returned. An empty range leaves _Dest unchanged and calls
    /// nothing.
    /// </summary>
    internal static unsafe ATL.CStringW* dbn(ATL.CStringW* _First, ATL.CStringW* _Last, ATL.CStringW* _Dest)
    {
        if ((nint)_First != (nint)_Last)
        {
            do
            {
                gyq(_Dest, _First);
                _Dest = (ATL.CStringW*)((nint)_Dest + 4);
                _First = (ATL.CStringW*)((nint)_First + 4);
            }
            while ((nint)_First != (nint)_Last);
        }

        return _Dest;
    }

    /// <summary>
    /// Same 4-byte element distance as dbl, for directions.
    /// </summary>
    internal static unsafe int dbo(Direction* _First, Direction* _Last)
    {
        return (int)((nint)_Last - (nint)_First >> 2);
    }

    internal static unsafe Direction* dbp(Direction* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe Direction* dbq(Direction* _First, int _Off)
    {
        return (Direction*)(_Off * 4 + (nint)_First);
    }

    /// <summary>
    /// Same as dbh: a memmove of the byte span, returning _Dest plus the number of bytes moved.
    /// </summary>
    internal static unsafe Direction* dbr(Direction* _First, Direction* _Last, Direction* _Dest)
    {
        uint destNum = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, destNum);
        return (Direction*)((int)destNum + (nint)_Dest);
    }

    /// <summary>
    /// Element distance for 8-byte pairs; 24 bytes apart gives 3.
    /// </summary>
    internal static unsafe int dbs(std.SharedPtrElement* _First, std.SharedPtrElement* _Last)
    {
        return (int)((nint)_Last - (nint)_First >> 3);
    }

    /// <summary>
    /// Steps _Off 8-byte elements; an offset of 2 moves 16 bytes.
    /// </summary>
    internal static unsafe std.SharedPtrElement* dbt(std.SharedPtrElement* _First, int _Off)
    {
        return (std.SharedPtrElement*)(_Off * 8 + (nint)_First);
    }

    /// <summary>
    /// Copies 8-byte pairs one at a time through dbv and returns the end of the destination. With
    /// an empty range, dbv is never called.
    /// </summary>
    internal static unsafe std.SharedPtrElement* dbu(std.SharedPtrElement* _First, std.SharedPtrElement* _Last, std.SharedPtrElement* _Dest)
    {
        if ((nint)_First != (nint)_Last)
        {
            do
            {
                dbv(_Dest, _First);
                _Dest = (std.SharedPtrElement*)((nint)_Dest + 8);
                _First = (std.SharedPtrElement*)((nint)_First + 8);
            }
            while ((nint)_First != (nint)_Last);
        }

        return _Dest;
    }

    /// <summary>
    /// Swaps two object-pointer/count pairs word by word: first the object pointer at offset 0,
    /// then the count-block pointer at offset 4. No count is changed, so ownership simply trades
    /// places between the two pairs.
    /// </summary>
    internal static unsafe void dbw(std.SharedPtrElement* self, std.SharedPtrElement* _Other)
    {
        GeneratedClasses.CEffectColorReplacement* _temp = (GeneratedClasses.CEffectColorReplacement*)(*(int*)self);
        *(int*)self = *(int*)_Other;
        *(int*)_Other = (int)_temp;
        std._Ref_count_base* _temp2 = (std._Ref_count_base*)(*(int*)((nint)self + 4));
        *(int*)((nint)self + 4) = *(int*)((nint)_Other + 4);
        *(int*)((nint)_Other + 4) = (int)_temp2;
    }

    /// <summary>
    /// Makes the pair empty by zeroing both the object pointer and the count pointer, then returns
    /// self.
    /// </summary>
    internal static unsafe std.EffectSharedPtr* dby(std.EffectSharedPtr* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Same two-word swap as dbw, applied to the shared effect pointer.
    /// </summary>
    internal static unsafe void dbz(std.EffectSharedPtr* self, std.EffectSharedPtr* _Right)
    {
        GeneratedClasses.CEffectColorReplacement* _temp = (GeneratedClasses.CEffectColorReplacement*)(*(int*)self);
        *(int*)self = *(int*)_Right;
        *(int*)_Right = (int)_temp;
        std._Ref_count_base* _temp2 = (std._Ref_count_base*)(*(int*)((nint)self + 4));
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)_Right + 4) = (int)_temp2;
    }

    internal static unsafe ATL.CStringW* dca(ATL.CStringW* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copy-constructs the string at _Ptr from source through gys; the allocator plays no part.
    /// </summary>
    internal static unsafe void dcb(std.CStringAllocator* allocator, ATL.CStringW* _Ptr, ATL.CStringW* source)
    {
        gys(_Ptr, source);
    }

    internal static unsafe GeneratedEnums.Direction.Direction* dcc(GeneratedEnums.Direction.Direction* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Constructing a direction is a plain 4-byte copy; the allocator is not used.
    /// </summary>
    internal static unsafe void dcd(std.DirectionAllocator* allocator, GeneratedEnums.Direction.Direction* _Ptr, GeneratedEnums.Direction.Direction* source)
    {
        *(int*)_Ptr = *(int*)source;
    }

    internal static unsafe std.SharedPtrElement* dce(std.SharedPtrElement* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Advances the stored pointer in place by _Off elements of 4 bytes (shift by 2); for example,
    /// _Off 5 adds 20 bytes.
    /// </summary>
    internal static unsafe void dcg(ATL.CStringW** _Where, int _Off)
    {
        *(int*)_Where = *(int*)_Where + (_Off << 2);
    }

    internal static unsafe void dch(GeneratedEnums.Direction.Direction** _Where, int _Off)
    {
        *(int*)_Where = *(int*)_Where + (_Off << 2);
    }

    /// <summary>
    /// Same in-place advance for 8-byte elements: _Off 2 adds 16 bytes.
    /// </summary>
    internal static unsafe void dci(std.SharedPtrElement** _Where, int _Off)
    {
        *(int*)_Where = *(int*)_Where + (_Off << 3);
    }

    /// <summary>
    /// Swaps the two pointer values held at _Left and _Right.
    /// </summary>
    internal static unsafe void dck(GeneratedClasses.CEffectColorReplacement** _Left, GeneratedClasses.CEffectColorReplacement** _Right)
    {
        GeneratedClasses.CEffectColorReplacement* num = (GeneratedClasses.CEffectColorReplacement*)(*(int*)_Left);
        *(int*)_Left = *(int*)_Right;
        *(int*)_Right = (int)num;
    }

    internal static unsafe void* dcm(ATL.CStringW* _It)
    {
        return (void*)_It;
    }

    internal static unsafe void* dcn(GeneratedEnums.Direction.Direction* _It)
    {
        return (void*)_It;
    }

    internal static unsafe void* dco(std.SharedPtrElement* _It)
    {
        return (void*)_It;
    }

    internal static unsafe GeneratedClasses.CEffectColorReplacement** dcp(GeneratedClasses.CEffectColorReplacement** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Converts an element count to a byte count for 4-byte elements; for example, 10 gives 40.
    /// Counts above 1073741823 go to dep before the shift, because count &lt;&lt; 2 would wrap past
    /// 32 bits.
    /// </summary>
    internal static uint dcr(uint _Count)
    {
        if (_Count > 1073741823u)
        {
            dep();
        }

        int result = (int)_Count << 2;
        return (uint)result;
    }

    internal static uint dcs(uint _Len)
    {
        uint result = _Len;
        return result;
    }

    internal static unsafe std.WCharAllocator* dcv(std.WCharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.WCharAllocator* dcx(std.WCharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.WStringValue* dcy(std.WStringValue* _Val)
    {
        return _Val;
    }

    internal static unsafe std.WStringValue* dcz(std.WStringValue* _Val)
    {
        return _Val;
    }

    internal static unsafe char** ddb(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies one pointer value from source into _Obj.
    /// </summary>
    internal static unsafe void ddc(char** _Obj, char** source)
    {
        *(int*)_Obj = *(int*)source;
    }

    internal static unsafe void ddd(std.WString* self, std.WString* _Right)
    {
    }

    internal static unsafe void ddf(char** _Obj)
    {
    }

    internal static unsafe std.WCharAllocator* ddi(std.WCharAllocator* self)
    {
        return self;
    }

    /// <summary>
    /// Zeroes the first word of the buffer union. Read as a pointer it is null, and read as inline
    /// characters it starts with a zero character.
    /// </summary>
    internal static unsafe std.WStringValue._Bxty* ddj(std.WStringValue._Bxty* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe void ddm(std.WStringValue._Bxty* self)
    {
    }

    internal static unsafe void ddn(std.WStringValue* self)
    {
    }

    internal static unsafe void ddo(std.WStringAllocPair* self)
    {
    }

    internal static unsafe std._Fake_proxy_ptr_impl* ddp(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* _Al, std._Container_base0* _Parent)
    {
        return self;
    }

    /// <summary>
    /// Resets the string to its empty inline state: size 0 at offset 16, capacity 7 at offset 20,
    /// and a zero in the first character. Capacity 7 stays below the threshold of 8 used by ddr,
    /// dfc, hcu and dfe, so the characters are then read from the object itself.
    /// </summary>
    internal static unsafe void ddq(std.WString* self)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 7;
        *(short*)self = 0;
    }

    /// <summary>
    /// Picks where the characters live. When the capacity at offset 20 is 8 or more, the first word
    /// holds a pointer to a separate buffer; below that, the characters sit inside the object at
    /// offset 0. For example, capacity 7 returns self, and capacity 15 returns the stored pointer.
    /// </summary>
    internal static unsafe char* ddr(std.WStringValue* self)
    {
        char* result = (char*)self;
        if (8u <= (uint)(*(int*)((nint)self + 20)))
        {
            result = (char*)(*(int*)self);
        }

        return result;
    }

    /// <summary>
    /// Moves _Count wide characters, so the byte count is _Count * 2; memmove allows the ranges to
    /// overlap. Returns the destination.
    /// </summary>
    internal static unsafe char* dds(char* _First1, char* _First2, uint _Count)
    {
        memmove((void*)_First1, (void*)_First2, _Count * 2);
        return _First1;
    }

    internal static unsafe uint ddv(std.WCharAllocator* _Al)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Reinterprets the pair as its allocator, which sits at offset 0.
    /// </summary>
    internal static unsafe std.WCharAllocator* ddw(std.WStringAllocPair* self)
    {
        return (std.WCharAllocator*)self;
    }

    internal static unsafe std.WCharAllocator* ddx(std.WString* self)
    {
        return (std.WCharAllocator*)self;
    }

    /// <summary>
    /// Returns the pointer to the larger value, compared as unsigned; on a tie the left pointer
    /// wins. For example, 3 against 9 returns _Right.
    /// </summary>
    internal static unsafe uint* ddy(uint* _Left, uint* _Right)
    {
        uint* result;
        if ((uint)(*(int*)_Left) >= (uint)(*(int*)_Right))
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }

        return result;
    }

    /// <summary>
    /// Returns the pointer to the smaller value. On a tie, _Right &gt;= _Left holds, so _Left is
    /// returned. For example, 3 against 9 returns _Left.
    /// </summary>
    internal static unsafe uint* ddz(uint* _Left, uint* _Right)
    {
        uint* result;
        if ((uint)(*(int*)_Right) >= (uint)(*(int*)_Left))
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }

        return result;
    }

    internal static int dea()
    {
        return int.MaxValue;
    }

    internal static unsafe uint deb(std.WString* self)
    {
        return 2147483646u;
    }

    internal static unsafe std.WCharAllocator* hcv(std.WStringAllocPair* self)
    {
        return (std.WCharAllocator*)self;
    }

    internal static unsafe std.WCharAllocator* hcw(std.WString* self)
    {
        return (std.WCharAllocator*)self;
    }

    internal static unsafe void* dec(uint _Bytes)
    {
        uint rvAdjust = _Bytes + 35u;
        if (rvAdjust <= _Bytes)
        {
            dep();
        }

        uint rvAdjust_raw = (uint)@new(rvAdjust);
        if (rvAdjust_raw != 0u)
        {
            void* result = (void*)(rvAdjust_raw + 35u & 0xFFFFFFE0);
            *(int*)((nint)result - 4) = (int)rvAdjust_raw;
            return result;
        }
        else
        {
            _invalid_parameter_noinfo_noreturn();
        }

        return null;
    }

    /// <summary>
    /// Plain allocation of _Bytes, with no alignment and no size check.
    /// </summary>
    internal static unsafe void* ded(uint _Bytes)
    {
        return @new(_Bytes);
    }

    internal static unsafe void* dee(uint _Bytes)
    {
        void* result;
        if (_Bytes >= 4096u)
        {
            result = dec(_Bytes);
        }
        else if (_Bytes != 0)
        {
            result = @new(_Bytes);
        }
        else
        {
            result = null;
        }

        return result;
    }

    /// <summary>
    /// Byte count for wide characters: _Count * 2, so 100 gives 200. Counts above 2147483647 go to
    /// dep first, because doubling them would pass 32 bits.
    /// </summary>
    internal static uint deq(uint _Count)
    {
        if (_Count > 2147483647u)
        {
            dep();
        }

        int result = (int)_Count << 1;
        return (uint)result;
    }

    internal static unsafe char* der(std.WCharAllocator* self, uint _Count)
    {
        uint result;
        if (_Count > 2147483647u)
        {
            dep();
        }

        result = _Count * 2;
        void* result2;
        if (result >= 4096u)
        {
            result2 = dec(result);
        }
        else if (result != 0)
        {
            result2 = @new(result);
        }
        else
        {
            result2 = null;
        }

        return (char*)result2;
    }

    /// <summary>
    /// Copies one 16-bit character.
    /// </summary>
    internal static unsafe void det(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    internal static unsafe void* dew(char** _It)
    {
        return (void*)_It;
    }

    internal static unsafe char** dex(char** _Val)
    {
        return _Val;
    }

    internal static unsafe char** dey(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void dez(char** _Obj, char** source)
    {
        *(int*)_Obj = *(int*)source;
    }

    internal static unsafe void dfb(std._Fake_proxy_ptr_impl* _Parent)
    {
    }

    /// <summary>
    /// True when the capacity at offset 20 is 8 or more, the same test ddr uses to read the
    /// characters through the stored pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dfc(std.WStringValue* self)
    {
        return 8u <= (uint)(*(int*)((nint)self + 20));
    }

    internal static unsafe char* dfd(char* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Same inline-or-pointer choice as ddr.
    /// </summary>
    internal static unsafe char* hcu(std.WStringValue* self)
    {
        char* result = (char*)self;
        if (8u <= (uint)(*(int*)((nint)self + 20)))
        {
            result = (char*)(*(int*)self);
        }

        return result;
    }

    /// <summary>
    /// Same choice, made on the string object itself, whose value block starts at offset 0.
    /// </summary>
    internal static unsafe char* dfe(std.WString* self)
    {
        char* result = (char*)self;
        if (8u <= (uint)(*(int*)((nint)self + 20)))
        {
            result = (char*)(*(int*)self);
        }

        return result;
    }

    internal static unsafe void dff(std._Container_base0* self, std._Fake_allocator* allocator)
    {
    }

    /// <summary>
    /// Placement form: no memory is allocated, and the given address is returned so an object can
    /// be built there.
    /// </summary>
    internal static unsafe void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    internal static unsafe void dfg(std._Container_base0* self, std._Container_base0* other)
    {
    }

    internal static unsafe void dfh(std._Container_base0* self)
    {
    }

    internal static unsafe CDependencyInjection* dfk(CDependencyInjection* self, CDependencyInjection* pointer)
    {
        return self;
    }

    internal static unsafe CDependencyInjection* hcx(CDependencyInjection* self, CDependencyInjection* pointer)
    {
        return self;
    }

    /// <summary>
    /// Forwards to the managed DependencyInjection.Initialize.
    /// </summary>
    internal static void dfl()
    {
        SnagitCommonDotNet.Utilities.DependencyInjection.Initialize();
    }

    internal static unsafe CGarbageCollectionUtil* dfm(CGarbageCollectionUtil* self, CGarbageCollectionUtil* pointer)
    {
        return self;
    }

    internal static unsafe CGarbageCollectionUtil* hcy(CGarbageCollectionUtil* self, CGarbageCollectionUtil* pointer)
    {
        return self;
    }

    /// <summary>
    /// Forces a garbage collection of all generations through GC.Collect.
    /// </summary>
    internal static void dfn()
    {
        GC.Collect();
    }

    /// <summary>
    /// Sets all three pointers (start, write position, limit) to zero, giving an empty vector for
    /// which daz returns 0.
    /// </summary>
    internal static unsafe std.CStringVectorData* cuu(std.CStringVectorData* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe std.DirectionVectorData* cux(std.DirectionVectorData* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe std.SharedPtrVectorData* cva(std.SharedPtrVectorData* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Zeroes the two words of the count block and returns self.
    /// </summary>
    internal static unsafe std.ComResourceRefCount* cvd(std.ComResourceRefCount* self, void* resource)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe std.TaskResourceRefCount* cvg(std.TaskResourceRefCount* self, void* resource)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe std.HandleResourceRefCount* cvj(std.HandleResourceRefCount* self, void* resource)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe std.CommaResourceRefCount* cvm(std.CommaResourceRefCount* self, void* resource)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Empties the pair's vector block by zeroing its three pointers; the tag argument only selects
    /// this overload.
    /// </summary>
    internal static unsafe std.CStringVectorPair* dgn(std.CStringVectorPair* self, std._Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe std.DirectionVectorPair* dgo(std.DirectionVectorPair* self, std._Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe std.SharedPtrVectorPair* dgp(std.SharedPtrVectorPair* self, std._Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe std.CStringAllocator* dgq(std.CStringAllocator* self)
    {
        return self;
    }

    internal static unsafe std.DirectionAllocator* dgr(std.DirectionAllocator* self)
    {
        return self;
    }

    internal static unsafe std.SharedPtrAllocator* dgs(std.SharedPtrAllocator* self)
    {
        return self;
    }

    /// <summary>
    /// Sets both 32-bit fields of the size to zero.
    /// </summary>
    internal static unsafe CSize* dgt(CSize* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe void dgv(IScreencastInfoDialog* self)
    {
    }

    internal static unsafe IScreencastInfoDialog* dgw(IScreencastInfoDialog* self, IScreencastInfoDialog* dialog)
    {
        return self;
    }

    /// <summary>
    /// Bit 0 of flags asks for self to be freed with a size of 4 bytes. The pointer is returned
    /// either way, so callers that pass 1 must not use it afterwards.
    /// </summary>
    internal static unsafe void* dgx(IScreencastInfoDialog* self, uint flags)
    {
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 4u);
        }

        return (void*)self;
    }

    /// <summary>
    /// Forwards to dhl on the base part of the callback.
    /// </summary>
    internal static unsafe void dhd(std.DialogClosedCallback* self)
    {
        dhl((std.DialogClosedCallbackBase*)self);
    }

    /// <summary>
    /// Clears the implementation pointer at offset 36, which dhy and did then report as empty.
    /// </summary>
    internal static unsafe std.DialogClosedCallback* dhe(std.DialogClosedCallback* self)
    {
        *(int*)((nint)self + 36) = 0;
        return self;
    }

    internal static unsafe void dhf(std.DialogClosedCallbackBase* self)
    {
        dhl(self);
    }

    /// <summary>
    /// Allocates a GCHandle for the dialog and stores it as a 32-bit value in the first word. This
    /// keeps the managed object reachable from native memory until the handle is freed.
    /// </summary>
    internal static unsafe msclr.DialogAutoRoot* dhh(msclr.DialogAutoRoot* self, SnagitCommonDotNet.ScreencastInfoDialog _ptr)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)_ptr);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    internal static unsafe std.DialogClosedCallbackBase* dhm(std.DialogClosedCallbackBase* self)
    {
        *(int*)((nint)self + 36) = 0;
        return self;
    }

    /// <summary>
    /// Turns the stored word back into a GCHandle and returns its target, cast to the dialog type.
    /// The handle must already have been allocated, for example by dhh or dhp.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SnagitCommonDotNet.ScreencastInfoDialog dhn(DialogRoot* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (SnagitCommonDotNet.ScreencastInfoDialog)gCHandle.Target;
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the slot, so the word no longer names a handle. Call it once
    /// per allocated handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void dho(DialogRoot* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)self = 0;
    }

    internal static unsafe DialogRoot* dhp(DialogRoot* self, SnagitCommonDotNet.ScreencastInfoDialog t)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)t);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// True when a dialog is currently rooted.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dhq(msclr.DialogAutoRoot* self)
    {
        return dhn((DialogRoot*)self) != null;
    }

    /// <summary>
    /// Reads the delegate proxy target from the GCHandle held in the first word.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CScreencastInfoDialog.delegate_proxy_type dhr(DelegateProxyRoot* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (CScreencastInfoDialog.delegate_proxy_type)gCHandle.Target;
    }

    /// <summary>
    /// Same read as dhr; dij relies on this one.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CScreencastInfoDialog.delegate_proxy_type dhs(DelegateProxyRoot* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (CScreencastInfoDialog.delegate_proxy_type)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void dht(DelegateProxyRoot* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Allocates a handle whose target is null, so dhs returns null until dim stores a proxy. This
    /// is what lets dij create the proxy on first use.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe DelegateProxyRoot* dhu(DelegateProxyRoot* self)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Stores the implementation pointer at offset 36, the slot that dhw, dhx and dhy read.
    /// </summary>
    internal static unsafe void dhv(std.DialogClosedCallbackBase* self, std.DialogClosedCallbackImpl* _Ptr)
    {
        *(int*)((nint)self + 36) = (int)_Ptr;
    }

    internal static unsafe std.DialogClosedCallbackImpl* dhw(std.DialogClosedCallbackBase* self)
    {
        return (std.DialogClosedCallbackImpl*)(*(int*)((nint)self + 36));
    }

    /// <summary>
    /// True when the implementation pointer at offset 36 points back at the callback object itself.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dhx(std.DialogClosedCallbackBase* self)
    {
        return *(int*)((nint)self + 36) == (int)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dhy(std.DialogClosedCallbackBase* self)
    {
        return *(int*)((nint)self + 36) == 0;
    }

    /// <summary>
    /// Creates a new dialog and roots it at offset 12 through dip, which first disposes any
    /// different dialog held there. The handle at offset 12 must already exist, because dip only
    /// changes its target.
    /// </summary>
    internal static unsafe void dhz(CScreencastInfoDialog* self)
    {
        SnagitCommonDotNet.ScreencastInfoDialog value = new SnagitCommonDotNet.ScreencastInfoDialog();
        dip((msclr.DialogAutoRoot*)((nint)self + 12), value);
    }

    /// <summary>
    /// Calls SignedInSuccessful on the dialog rooted at offset 12. If none is set, dhn returns null
    /// and the call throws NullReferenceException.
    /// </summary>
    internal static unsafe void dib(CScreencastInfoDialog* self)
    {
        dhn((DialogRoot*)((nint)self + 12)).SignedInSuccessful();
    }

    /// <summary>
    /// Event handler. The callback base starts at offset 16 and its implementation slot is 36 bytes
    /// into it, so offset 52 is that slot. dif runs only when a callback is set; otherwise nothing
    /// happens.
    /// </summary>
    internal static unsafe void dic(CScreencastInfoDialog* self, object sender, EventArgs e)
    {
        if (*(int*)((nint)self + 52) != 0)
        {
            dif((std.DialogClosedCallbackBase*)((nint)self + 16));
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool did(std.DialogClosedCallback* self)
    {
        return *(int*)((nint)self + 36) != 0;
    }

    /// <summary>
    /// Returns the rooted dialog, or null if none is set.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.ScreencastInfoDialog dig(msclr.DialogAutoRoot* self)
    {
        return dhn((DialogRoot*)self);
    }

    internal static unsafe SnagitCommonDotNet.ScreencastInfoDialog dih(msclr.DialogAutoRoot* self)
    {
        return dhn((DialogRoot*)self);
    }

    /// <summary>
    /// Assignment: replaces the rooted dialog through dip and returns self.
    /// </summary>
    internal static unsafe msclr.DialogAutoRoot* dii(msclr.DialogAutoRoot* self, SnagitCommonDotNet.ScreencastInfoDialog _right)
    {
        dip(self, _right);
        return self;
    }

    /// <summary>
    /// Returns the delegate proxy for the native target, creating it on first use. The handle lives
    /// at offset 4, and when its target is null, a new proxy bound to pNativeTarget is stored with
    /// dim. Later calls return that same proxy, even if a different pNativeTarget is passed.
    /// </summary>
    internal static unsafe CScreencastInfoDialog.delegate_proxy_type dij(msclr.delegate_map.@internal.DialogDelegateProxyFactory* self, CScreencastInfoDialog* pNativeTarget)
    {
        msclr.delegate_map.@internal.DialogDelegateProxyFactory* target = (msclr.delegate_map.@internal.DialogDelegateProxyFactory*)((nint)self + 4);
        if (dhs((DelegateProxyRoot*)target) == null)
        {
            dim((DelegateProxyRoot*)target, new CScreencastInfoDialog.delegate_proxy_type(pNativeTarget));
        }

        return dhs((DelegateProxyRoot*)target);
    }

    /// <summary>
    /// Forwards to din on the base parts of both callbacks.
    /// </summary>
    internal static unsafe void dik(std.DialogClosedCallback* self, std.DialogClosedCallback* _Right)
    {
        din((std.DialogClosedCallbackBase*)self, (std.DialogClosedCallbackBase*)_Right);
    }

    internal static unsafe msclr.DialogAutoRoot* dil(msclr.DialogAutoRoot* self, SnagitCommonDotNet.ScreencastInfoDialog _right)
    {
        dip(self, _right);
        return self;
    }

    /// <summary>
    /// Retargets the existing handle to the proxy instead of allocating a new one, so the handle
    /// from dhu must already exist.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe DelegateProxyRoot* dim(DelegateProxyRoot* self, CScreencastInfoDialog.delegate_proxy_type t)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Replaces the rooted dialog. Passing the dialog already held does nothing. Otherwise, a held
    /// dialog that implements IDisposable is disposed, then the handle is retargeted to _new_ptr,
    /// which may be null.
    /// </summary>
    internal static unsafe void dip(msclr.DialogAutoRoot* self, SnagitCommonDotNet.ScreencastInfoDialog _new_ptr)
    {
        if (dhn((DialogRoot*)self) != _new_ptr)
        {
            if (dhn((DialogRoot*)self) != null)
            {
                SnagitCommonDotNet.ScreencastInfoDialog screencastInfoDialog = dhn((DialogRoot*)self);
                IDisposable disposable = screencastInfoDialog as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            dir((DialogRoot*)self, _new_ptr);
        }
    }

    /// <summary>
    /// Sets the target of the existing handle in place; no handle is allocated or freed.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe DialogRoot* dir(DialogRoot* self, SnagitCommonDotNet.ScreencastInfoDialog t)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return self;
    }

    internal static unsafe std.DialogClosedCallbackBase* dis(std.DialogClosedCallbackBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds a managed string from the native string's length (gyv) and character pointer (gyu).
    /// The length is cast to unsigned first, so a negative value also exceeds int.MaxValue and
    /// throws ArgumentOutOfRangeException. A zero length gives an empty string.
    /// </summary>
    internal static unsafe string dit(ATL.CStringW* _from_obj)
    {
        uint num = (uint)gyv((ATL.CSimpleStringW*)_from_obj);
        char* num2 = gyu((ATL.CSimpleStringW*)_from_obj);
        if (num > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }

        return new string(num2, 0, (int)num);
    }

    /// <summary>
    /// Releases a buffer: a non-zero word at offset 4 is passed to dcu, and bit 0 of flags also
    /// frees the 8-byte object itself. The pointer is returned in both cases. diw through djm all
    /// follow this same pattern for their own buffer types.
    /// </summary>
    internal static unsafe void* diw(std.CharBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* dix(std.Char16Buffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* diy(std.Char32Buffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* diz(std.SignedCharBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* dja(std.UnsignedCharBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* djb(std.UInt16Buffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* djc(std.UInt32Buffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    /// <summary>
    /// Same release pattern for the wide-character buffer; a zero word at offset 4 skips dcu.
    /// </summary>
    internal static unsafe void* djd(std.WCharBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* dje(std.UShortBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* djf(std.UIntBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* djg(std.LongBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* djh(std.ULongBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* dji(std.DoubleBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* djj(std.FloatBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* djk(std.LongDoubleBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    internal static unsafe void* djl(std.BoolBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    /// <summary>
    /// Same release pattern for the byte buffer; with flags 0, only dcu may run and the object
    /// stays allocated.
    /// </summary>
    internal static unsafe void* djm(std.ByteBuffer* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            dcu(num);
        }

        if ((flags & 0x1) != 0)
        {
            delete((void*)self, 8u);
        }

        return (void*)self;
    }

    /// <summary>
    /// Turns a failing HRESULT into a COM error: negative values, which have the severity bit set,
    /// go to _com_issue_error, while zero and positive codes pass silently.
    /// </summary>
    internal static void djn(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    /// <summary>
    /// Copy-constructs a variant. VariantInit runs first so the destination holds a valid empty
    /// value, because VariantCopy clears its destination before copying. A failing result is raised
    /// through _com_issue_error; otherwise self is returned.
    /// </summary>
    [SpecialName]
    internal static unsafe _variant_t* djr(_variant_t* self, _variant_t* varSrc)
    {
        VariantInit((tagVARIANT*)self);
        int num = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (num < 0)
        {
            _com_issue_error(num);
        }

        return self;
    }
}
