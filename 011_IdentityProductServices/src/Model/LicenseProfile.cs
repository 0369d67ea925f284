/*
 * Holds a license together with registration and trial state. Only License is written by
 * XmlSerializer. The XmlIgnore properties hold runtime values, and after a deserialize they are
 * left at their defaults until set. License starts as a new instance, never null.
 */
using System.Xml.Serialization;
using ObsaDex.CloudServices;

namespace Identity.Product.Services.Model
{
    public class LicenseProfile
    {
        public virtual License License { get; set; } = new License();

        [XmlIgnore]
        public virtual bool IsRegistered { get; set; }

        [XmlIgnore]
        public virtual bool CanFindLostKey { get; set; }

        [XmlIgnore]
        public virtual int TrialLength { get; set; }

        [XmlIgnore]
        public virtual int TrialDaysLeft { get; set; }

        [XmlIgnore]
        public virtual bool TrialIsExtended { get; set; }

        [XmlIgnore]
        public virtual int TrialExtensionDays { get; set; }
    }
}
