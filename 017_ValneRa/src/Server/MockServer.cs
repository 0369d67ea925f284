/*
 * Answers update queries from a local table of update records. The first GetUpdates call on an
 * instance fills the table. If an XML data file exists in a per-user folder, the table is
 * deserialized from it. If not, a fixed set of records is generated and written to that file for
 * later runs. Each query is then checked field by field against the records by DbRecord.Matches,
 * and the first hit is copied into an UpdateData; no hit yields null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MeldaLia;

namespace ValneRa.Server
{
    /// <summary>
    /// Each instance holds its own table, while the static arrays below only supply values for
    /// generating the default records.
    /// </summary>
    public class MockServer : IUpdateServer
    {
        /// <summary>
        /// Fills the table on demand and logs the request. Returns the first matching record's
        /// links, hash and next version, or null when nothing matches. When several records match,
        /// the order in which they were added or loaded decides which one wins.
        /// </summary>
        public UpdateData GetUpdates(ProductSettingViewModel psvm, Version os, Version dotNet)
        {
            // An empty table triggers a fill, whether it was never filled, was loaded from a file
            // with no records, or failed to load. In those cases the file is read again on every
            // call.
            if (_dbTable.Records.Count == 0)
            {
                PopulateDatabase(ref _dbTable);
            }

            Logging.Info("MockServer: GetUpdates for:");
            // The processor shown in this log line is fixed text, not a value taken from the
            // request.
            Logging.Info(String.Format("Product:{0} & CurVer:{1} & Lang:{2} & Lic:{3} & OS:{4} & .NET:{5} & Proc:x86 && Bit:{6} & KeyVer:{7}",
                                        psvm.ProductName,
                                        psvm.CurrentVersion,
                                        psvm.LanguageKey,
                                        psvm.KeyType,
                                        os,
                                        dotNet,
                                        psvm.Bitness,
                                        psvm.KeyVersion));

            // Returns the first record that matches the specified request for data.
            return _dbTable.Records.Where(record => record.Matches(psvm, os, dotNet))
                .Select(record => new UpdateData
                {
                    DownloadLink = record.DownloadLink,
                    InfoLink = record.MarketingLink,
                    FileHashCode = record.FileHashCode,
                    NextVersion = record.NextVersion
                })
                .FirstOrDefault();
        }

        /// <summary>
        /// Prefixes the installer file name with a fixed local folder. It is used only to build the
        /// download links of the seeded records.
        /// </summary>
        private static string InstallMsiUrl(string name)
        {
            return $@"C://installers/{name}";
        }

        /// <summary>
        /// During seeding, the loops cover every OS, license and .NET entry, while product,
        /// processor, language and bitness each come from a single fixed index.
        /// </summary>
        private static readonly string[] _products = { "ObsaDex Updater", "Snagit", "Snagit 11", "Snagit 12", "Snagit 13", "Camtasia Studio" };
        private static readonly string[] _oses = { "5.1", "5.2", "6.0", "6.1", "6.2", "6.3", "10.0" };
        private static readonly string[] _processors = { "x86", "x64", "ARM" };
        private static readonly string[] _languages = { "ENU", "DEU", "FRA", "KOR", "JPN" };
        private static readonly string[] _licenses = { "Single User", "Multi User", "Eval", "Academic" };
        private static readonly string[] _dotnetversions = { "2.0", "3.0", "3.5", "4.0", "4.5", "4.6" };
        private static readonly int[] _bits = { 32, 64 };

        /// <summary>
        /// Each area of a database is called a Record.  The list is a group of records.
        /// </summary>
        public class DbTable
        {
            /// <summary>
            /// The list is exposed through a getter only. XmlSerializer fills such a list by adding
            /// items to the existing instance, which is why the field is created here.
            /// </summary>
            private readonly List<DbRecord> _records = new List<DbRecord>();
            /// <summary>
            /// XmlSerializer needs this parameterless constructor to create the table during
            /// deserialization.
            /// </summary>
            public DbTable()
            {
            }

            public List<DbRecord> Records
            {
                get { return _records; }
            }
        }

        /// <summary>
        /// Records are simply a storage of a set of matching product and download information
        /// for the product
        /// </summary>
        public class DbRecord
        {
            /// <summary>
            /// XmlSerializer needs this parameterless constructor to create each record while
            /// reading the file.
            /// </summary>
            public DbRecord()
            {
            }

            /// <summary>
            /// The arguments are in the same order as the seed calls in PopulateDatabase. Bitness
            /// is stored as text and compared as text in Matches.
            /// </summary>
            public DbRecord(string product, string currentVersion, string nextVersion, string language, string licenseType, string os, string processor, string bitness, string dotNetVersion, string downloadLink, string marketingLink, string fileHashCode, int keyVersion)
            {
                Product = product;
                CurrentVersion = currentVersion;
                NextVersion = nextVersion;
                Language = language;
                LicenseType = licenseType;
                OperatingSystem = os;
                Processor = processor;
                Bitness = bitness;
                DotNetVersion = dotNetVersion;
                DownloadLink = downloadLink;
                MarketingLink = marketingLink;
                FileHashCode = fileHashCode;
                KeyVersion = keyVersion;
            }

            /// <summary>
            /// A record matches when product, current version, language, license type, bitness and
            /// key version equal the request exactly. The OS must agree on major and minor only,
            /// .NET on major only, and the record's processor must equal the first processors
            /// entry. Example: a record with OS "6.1" and .NET "4.5" matches a request with OS
            /// 6.1.7601 and .NET 4.0, because 6.1 equals 6.1 and 4 equals 4.
            /// </summary>
            public bool Matches(ProductSettingViewModel psvm, Version os, Version dotNet)
            {
                // Both stored versions are padded before parsing, because text with a single part
                // such as "10" would not parse as a Version.
                var tmpOs = new Version(NormalizeVersion(OperatingSystem));
                var tmpDotNet = new Version(NormalizeVersion(DotNetVersion));

                return Product == psvm.ProductName &&
                       CurrentVersion == psvm.CurrentVersion &&
                       Language == psvm.LanguageKey &&
                       LicenseType == psvm.KeyType &&
                       tmpOs.Major == os.Major &&
                       tmpOs.Minor == os.Minor &&
                       tmpDotNet.Major == dotNet.Major &&
                       Processor == _processors[0] &&
                       Bitness == psvm.Bitness &&
                       KeyVersion == psvm.KeyVersion;
            }

            private static string NormalizeVersion(string version)
            {
                if (String.IsNullOrEmpty(version))
                    version = "0";
                var parts = version.Split('.').ToList();
                var max = parts.Count <= 4 ? parts.Count : 4;

                // append valid portion
                var sb = new StringBuilder();
                for (var i = 0; i < max; i++)
                    sb.Append((i == 0) ? parts[i] : "." + parts[i]);

                // pad zeroes
                var remainder = 4 - parts.Count;
                for (var i = 0; i < remainder; i++)
                    sb.Append(".0");

                return sb.ToString();
            }
            /// <summary>
            /// Public read-write properties, together with the parameterless constructor, let
            /// XmlSerializer write and read each of these values as an element of the record.
            /// </summary>
            public string Product { get; set; }
            public string CurrentVersion { get; set; }
            public string NextVersion { get; set; }
            public string Language { get; set; }
            public string LicenseType { get; set; }
            public string OperatingSystem { get; set; }
            public string Processor { get; set; }
            public string Bitness { get; set; }
            public string DotNetVersion { get; set; }
            public string DownloadLink { get; set; }
            public string MarketingLink { get; set; }
            public string FileHashCode { get; set; }
            public int KeyVersion { get; set; }
        }

        /// <summary>
        /// Belongs to this instance and stays empty until the first GetUpdates call fills it.
        /// </summary>
        private DbTable _dbTable = new DbTable();

        /// <summary>
        /// Relative folder appended to each candidate base folder in BaseFolder and SpecialFolder.
        /// </summary>
        const string _subFolder = @"ObsaDex\Updater";

        /// <summary>
        /// Loads the table from the data file when that file exists. Otherwise it seeds the table
        /// and saves it, so later runs load the same records. Seeding covers 7 OS values, 4
        /// licenses and 6 .NET versions, which gives 168 combinations. Each combination adds 5
        /// records, for 840 in total.
        /// </summary>
        private static void PopulateDatabase(ref DbTable table)
        {
            var filename = FileName();
            if (File.Exists(filename))
            {
                PopulateDatabase(ref table, filename);
            }
            else
            {
                foreach (var os in _oses)
                {
                    foreach (var lic in _licenses)
                    {
                        foreach (var netver in _dotnetversions)
                        {
                            // These five records form a chain from each current version to its
                            // next version for one product. The first and last records carry an
                            // empty download link and an empty hash.
                            table.Records.Add(new DbRecord(_products[1], "12.4.1", "13.0.0", _languages[0], lic, os, _processors[0], _bits[0].ToString(), netver, "", "http://www.vendor.example/redirect.asp?target=updateeval&targetparam=SnagIt&product=snagit&lang=enu&ver=13.0.0&os=win", "", 0));

                            table.Records.Add(new DbRecord(_products[1], "13.0.0", "13.1.0", _languages[0], lic, os, _processors[0], _bits[0].ToString(), netver, InstallMsiUrl("Snagit13_1_0_bld7494.msi"), "http://www.vendor.example/redirect.asp?target=updateeval&targetparam=SnagIt&product=snagit&lang=enu&ver=13.0.0&os=win", "EA74A6C2D98FBEFA39F518A51E501DE549D5342F", 0));

                            table.Records.Add(new DbRecord(_products[1], "13.1.0", "13.1.1", _languages[0], lic, os, _processors[0], _bits[0].ToString(), netver, InstallMsiUrl("Snagit13_1_1_bld7662.msi"), "http://www.vendor.example/redirect.asp?target=updateeval&targetparam=SnagIt&product=snagit&lang=enu&ver=13.0.0&os=win", "EA13CB9D859A9A7F871AAE4065E6652D44271A56", 0));

                            table.Records.Add(new DbRecord(_products[1], "13.1.1", "13.1.2", _languages[0], lic, os, _processors[0], _bits[0].ToString(), netver, InstallMsiUrl("Snagit13_1_2_Bld7733.msi"), "http://www.vendor.example/redirect.asp?target=updateeval&targetparam=SnagIt&product=snagit&lang=enu&ver=13.0.0&os=win", "0816CA19A82F2543888C9DA830FE8A69F3347D75", 0));

                            table.Records.Add(new DbRecord(_products[1], "13.1.2", "14.0.0", _languages[0], lic, os, _processors[0], _bits[0].ToString(), netver, "", "http://www.vendor.example/redirect.asp?target=updateeval&targetparam=SnagIt&product=snagit&lang=enu&ver=12.0.0&os=win", "", 0));
                        }
                    }
                }

                // The table is saved only after seeding, never after a successful load.
                SaveDatabase(table, filename);
            }
        }

        /// <summary>
        /// Replaces the caller's table with the one read from the file. A thrown failure, including
        /// one caused by a DTD in the file, is logged and leaves the table as it was, because the
        /// assignment is the last step.
        /// </summary>
        private static void PopulateDatabase(ref DbTable table, string filename)
        {
            try
            {
                using (Stream stream = new MemoryStream())
                {
                    using (Stream rs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        rs.CopyTo(stream);
                        // CopyTo leaves the memory stream at its end, so the stream is rewound
                        // before the XML reader starts.
                        stream.Position = 0;
                        // FromTypes returns one serializer per requested type, so the single entry
                        // is the serializer for DbTable.
                        var serializer = XmlSerializer.FromTypes(new[] { typeof(DbTable) })[0];
                        using (var reader = new XmlTextReader(stream))
                        {
                            reader.DtdProcessing = DtdProcessing.Prohibit;
                            table = serializer.Deserialize(reader) as DbTable;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Exception(e);
            }
        }

        /// <summary>
        /// Serializes the whole table into memory before creating the file. A serialization error
        /// is therefore logged before any existing file is truncated.
        /// </summary>
        private static void SaveDatabase(DbTable table, string filename)
        {
            try
            {
                var serializer = XmlSerializer.FromTypes(new[] { typeof(DbTable) })[0];
                var ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace keeps the default xsi and xsd
                // declarations off the root element.
                ns.Add(string.Empty, string.Empty);
                using (var stream = new MemoryStream())
                {
                    // A UTF8Encoding created with no arguments writes no byte order mark.
                    using (var writer = new XmlTextWriter(stream, new UTF8Encoding()))
                    {
                        writer.Indentation = 4;
                        writer.IndentChar = ' ';
                        writer.Formatting = Formatting.Indented;
                        serializer.Serialize(writer, table, ns);
                        // The stream is rewound so the copy to the file starts at the first
                        // serialized byte.
                        stream.Position = 0;

                        // FileMode.Create overwrites any existing file with the same name.
                        using (var rs = new FileStream(filename, FileMode.Create))
                        {
                            stream.CopyTo(rs);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Exception(e);
            }
        }

        /// <summary>
        /// The data file sits in whichever folder BaseFolder picks.
        /// </summary>
        private static string FileName()
        {
            return Path.Combine(BaseFolder(), "updatedatasource.xml");
        }

        /// <summary>
        /// Tries the local application data folder first, then the personal documents folder, then
        /// the subfolder under the temp path. An empty result from SpecialFolder moves on to the
        /// next candidate. The temp fallback folder is not created here.
        /// </summary>
        private static string BaseFolder()
        {
            var baseFolder = SpecialFolder(Environment.SpecialFolder.LocalApplicationData);
            if (String.IsNullOrEmpty(baseFolder))
            {
                baseFolder = SpecialFolder(Environment.SpecialFolder.Personal);
                if (String.IsNullOrEmpty(baseFolder))
                {
                    baseFolder = Path.Combine(Path.GetTempPath(), _subFolder);
                }
            }

            return baseFolder;
        }

        /// <summary>
        /// Returns the subfolder under the given system folder, creating it if it is missing. Only
        /// an access-denied error becomes an empty string, which BaseFolder then skips. Other
        /// exceptions from CreateDirectory reach the caller.
        /// </summary>
        private static string SpecialFolder(Environment.SpecialFolder specialFolder)
        {
            var basePath = Path.Combine(Environment.GetFolderPath(specialFolder), _subFolder);
            // test
            if (Directory.Exists(basePath))
            {
                return basePath;
            }
            // want to precreate, but save as possible under consideration
            try
            {
                Directory.CreateDirectory(basePath);
                return basePath;
            }
            catch (UnauthorizedAccessException)
            {
                return String.Empty;
            }
        }
    }
}
