/*
 * Event data for upload progress, carrying the file name, total bytes and bytes counted so far. It
 * is immutable from outside and compares by value.
 */
using System;

namespace ObsaDex.CloudServices.Api.Clients.Upload {
	public class UploadProgressEventArgs : EventArgs, IEquatable<UploadProgressEventArgs> {
		public UploadProgressEventArgs(string fileName, long totalBytes, long bytesSent) {
			FileName = fileName;
			TotalBytes = totalBytes;
			BytesSent = bytesSent;
		}

		public string FileName { get; private set; }
		public long TotalBytes { get; private set; }
		public long BytesSent { get; private set; }

		public bool Equals(UploadProgressEventArgs other) {
			if (other == null) {
				return false;
			}

			if (ReferenceEquals(this, other)) {
				return true;
			}
			// Equal when all three values match; file names are compared with ordinal string
			// equality.
			return FileName == other.FileName && TotalBytes == other.TotalBytes && BytesSent == other.BytesSent;
		}

		public override int GetHashCode() {
			// Hashes the same three values that Equals compares, mixing them with the multiplier
			// 397 and XOR. Equal instances therefore hash alike, and a null name contributes 0.
			return ((FileName != null ? FileName.GetHashCode() : 0) * 397 ^ TotalBytes.GetHashCode()) * 397 ^ BytesSent.GetHashCode();
		}
	}
}
