/*
 * Wraps a MemoryStream behind IReadOnlyStreamWrap, exposing only Length, Read, Close and Dispose.
 * Each constructor calls the matching public Initialize overload, and calling Initialize again
 * replaces the held stream without disposing the old one. After Dispose the held stream is null,
 * so Length and Read then throw NullReferenceException.
 */
using System;
using System.IO;

namespace ObsaDex.CloudServices.Api.SystemWrapper
{
    public class MemoryStreamWrap : IReadOnlyStreamWrap
    {
        #region c-tors

        /// <summary>
        /// Starts with an empty, expandable stream.
        /// </summary>
        public MemoryStreamWrap() { Initialize(); }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            MemoryStreamInstance = new MemoryStream();
        }

        public MemoryStreamWrap(Stream stream) { Initialize(stream); }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="stream">{Stream}</param>
        public void Initialize(Stream stream)
        {
            // A MemoryStream argument is used directly, so it is shared with the caller rather
            // than copied.
            MemoryStreamInstance = stream as MemoryStream;
            // Any other stream is copied into a new MemoryStream; a null stream leaves the wrapper
            // holding null.
            if (MemoryStreamInstance == null && stream != null)
            {
                MemoryStreamInstance = new MemoryStream();
                stream.CopyTo(MemoryStreamInstance);
                // The copy leaves the position at the end, so it is rewound so that Read starts at
                // the first byte.
                MemoryStreamInstance.Position = 0;
            }
        }

        /// <summary>
        /// Stores the given stream itself; disposing this wrapper also disposes it.
        /// </summary>
        public MemoryStreamWrap(MemoryStream memoryStream) { Initialize(memoryStream); }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="memoryStream">{MemoryStream}</param>
        public void Initialize(MemoryStream memoryStream)
        {
            MemoryStreamInstance = memoryStream;
        }

        /// <summary>
        /// The stream reads from the given array rather than a copy and cannot grow past its
        /// length.
        /// </summary>
        public MemoryStreamWrap(byte[] buffer) { Initialize(buffer); }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="buffer">{byte[]}</param>
        public void Initialize(byte[] buffer)
        {
            MemoryStreamInstance = new MemoryStream(buffer);
        }

        public MemoryStreamWrap(int capacity) { Initialize(capacity); }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="capacity">{int}</param>
        public void Initialize(int capacity)
        {
            MemoryStreamInstance = new MemoryStream(capacity);
        }

        /// <summary>
        /// With writable false, the stream rejects writes to the buffer.
        /// </summary>
        public MemoryStreamWrap(byte[] buffer, bool writable) { Initialize(buffer, writable); }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="buffer">{byte[]}</param>
        /// <param name="writable">{bool}</param>
        public void Initialize(byte[] buffer, bool writable)
        {
            MemoryStreamInstance = new MemoryStream(buffer, writable);
        }

        /// <summary>
        /// Exposes only count bytes starting at index; Length reports count, not the array length.
        /// </summary>
        public MemoryStreamWrap(byte[] buffer, int index, int count) { Initialize(buffer, index, count); }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="buffer">{byte[]}</param>
        /// <param name="index">{int}</param>
        /// <param name="count">{int}</param>
        public void Initialize(byte[] buffer, int index, int count)
        {
            MemoryStreamInstance = new MemoryStream(buffer, index, count);
        }

        public MemoryStreamWrap(byte[] buffer, int index, int count, bool writable) { Initialize(buffer, index, count, writable); }

        /// <summary>
        ///  Initialize
        /// </summary>
        /// <param name="buffer">{byte[]}</param>
        /// <param name="index">{int}</param>
        /// <param name="count">{int}</param>
        /// <param name="writable">{bool}</param>
        public void Initialize(byte[] buffer, int index, int count, bool writable)
        {
            MemoryStreamInstance = new MemoryStream(buffer, index, count, writable);
        }

        #endregion c-tors

        /// <summary>
        /// Private, so callers reach the data only through Length and Read.
        /// </summary>
        private MemoryStream MemoryStreamInstance { get; set; }

        public long Length
        {
            get { return MemoryStreamInstance.Length; }
        }

        /// <summary>
        /// Returns the number of bytes read, 0 at the end of the stream.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            return MemoryStreamInstance.Read(buffer, offset, count);
        }

        /// <summary>
        /// Does nothing; the underlying stream is released by <see cref="Dispose()"/>.
        /// </summary>
        public void Close()
        { }

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implements the disposable pattern.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call, or one on a wrapper that holds no stream, returns here.
            if (MemoryStreamInstance == null)
            {
                return;
            }

            if (disposing)
            {
                // The stream is disposed only when disposing is true; it is dropped from the
                // wrapper in either case.
                MemoryStreamInstance.Dispose();
            }

            MemoryStreamInstance = null;
        }
        #endregion IDisposable Members
    }
}
