using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using MeldaLia;
using ValneRa.StateClasses;

namespace StateClasses
{
    /// <summary>
    /// Compares the downloaded installer's SHA-1 with the hash the update server gave.
    /// </summary>
    class VerifyState : State
    {
        protected override void DoWork()
        {
            UpdateSettingsFile(StatusValue.VerifyTimeSpanPassed, null);
            try
            {
                string hash;
                using (var sha1 = SHA1.Create())
                using (var stream = File.OpenRead(ProductUpdate.LocalFilePath))
                {
                    hash = BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", String.Empty);
                }

                if (String.Equals(hash, ProductUpdate.FileHashCode, StringComparison.OrdinalIgnoreCase))
                {
                    UpdateSettingsFile(StatusValue.VerifyTimeSpanDone, null);
                }
                else
                {
                    UpdateSettingsFile(StatusValue.VerifyFailed, String.Format(CultureInfo.InvariantCulture, "Hash mismatch: {0}", hash));
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                UpdateSettingsFile(StatusValue.VerifyFailed, e.Message);
            }
        }
    }
}
