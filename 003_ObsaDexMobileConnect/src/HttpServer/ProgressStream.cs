using System;
using System.IO;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class ProgressStream : Stream
    {
        private readonly Stream _inner;
        private readonly string _outputPath;
        private readonly string _transferId;
        private long _written;

        public ProgressStream(Stream inner, string outputPath, string transferId)
        {
            _inner = inner;
            _outputPath = outputPath;
            _transferId = transferId;
        }

        public long TotalSize { get; set; }

        public Action<string, float, string> Progress { get; set; }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _inner.Write(buffer, offset, count);
            _written += count;
            Progress?.Invoke(_outputPath, TotalSize > 0 ? (float)_written / TotalSize : 1f, _transferId);
        }

        public override void Flush() => _inner.Flush();

        public override void Close()
        {
            _inner.Close();
            base.Close();
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => _inner.CanWrite;
        public override long Length => _inner.Length;

        public override long Position
        {
            get => _inner.Position;
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
