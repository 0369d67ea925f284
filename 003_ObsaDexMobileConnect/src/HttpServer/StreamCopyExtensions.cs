using System;
using System.IO;
using System.Threading.Tasks;

namespace ObsaDex.MobileConnect.HttpServer
{
    public static class StreamCopyExtensions
    {
        /// <summary>
        /// Copies exactly <paramref name="length"/> bytes; faults if the source ends early.
        /// </summary>
        public static async Task CopyStreamAsync(this Stream source, Stream destination, long length, int bufferSize)
        {
            var buffer = new byte[(int)Math.Min(bufferSize, Math.Max(length, 1))];
            var remaining = length;
            while (remaining > 0)
            {
                var read = await source.ReadAsync(buffer, 0, (int)Math.Min(buffer.Length, remaining)).ConfigureAwait(false);
                if (read == 0)
                    throw new EndOfStreamException();

                await destination.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                remaining -= read;
            }
        }
    }
}
