using System;
using MeldaLia;

namespace ValneRa.Server
{
    public interface IUpdateServer
    {
        UpdateData GetUpdates(ProductSettingViewModel psvm, Version os, Version dotNet);
    }

    public class UpdateData
    {
        public string DownloadLink { get; set; }
        public string InfoLink { get; set; }
        public string FileHashCode { get; set; }
        public string NextVersion { get; set; }
    }
}
