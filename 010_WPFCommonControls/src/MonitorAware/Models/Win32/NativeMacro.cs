/*
 * Splits a 32-bit unsigned value into its lower and upper 16-bit halves with two independent,
 * stateless methods.
 */
namespace MonitorAware.Models.Win32
{
    using System;

    internal static class NativeMacro
    {
        /// <summary>
        /// Low word (bit).
        /// </summary>
        /// <param name="dword">DWORD</param>
        /// <returns></returns>
        public static UInt16 GetLoWord(uint dword)
        {
            // Masking keeps bits 0 to 15, so 0x12345678 gives 0x5678.
            return unchecked((UInt16)(dword & 0x0000ffff));
        }
 
        /// <summary>
        /// High word (bit)
        /// </summary>
        /// <param name="dword">DWORD</param>
        /// <returns></returns>
        public static UInt16 GetHiWord(uint dword)
        {
            // Shifting right by 16 leaves only the upper half, so the cast drops nothing:
            // 0x12345678 gives 0x1234.
            return unchecked((UInt16)(dword >> 16));
        }
    }
}
