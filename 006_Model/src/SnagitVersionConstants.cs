/*
 * Builds every release identifier from a few string constants, so each release edits only the
 * year, major, minor, maintenance and build fields, and the combined strings follow at compile
 * time. The display version reuses the year rather than the major number. A typed Version is
 * parsed from the four-part string whenever it is read.
 */
using System;

/// <summary>
/// Change these once per release
/// </summary>
static class SnagitVersionConstants {
        /// <summary>
        /// This is the displayed year to the customer.
        /// User Facing.  i.e. 2019
        /// </summary>
        public const string CurrYear = "2021";

        /// <summary>
        /// Changes only from release to release.
        /// </summary>
        public const string CurrMajor = "21";

        /// <summary>
        /// This is the display version which could sometimes be diffferent from the major version.
        /// User Facing.  i.e. 2020
        /// </summary>
        public const string CurrDisplayVersion = CurrYear;

        /// <summary>
        /// Current quarter.
        /// </summary>
        public const string CurrMinor = "3";

        /// <summary>
        /// Incremented for minor fixes.
        /// </summary>
        public const string CurrMaint = "0";

        /// <summary>
        /// Build number
        /// </summary>
        public const string CurrBuildNum = "9201";

        /// <summary>
        /// Current client version format
        /// </summary>
        public const string CurrVersion = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum;

        /// <summary>
        /// Current client version without the build added to the end.
        /// </summary>
        public const string CurrVersionNoBuild = CurrMajor + "." + CurrMinor + "." + CurrMaint;

        /// <summary>
        /// Current client version number without the build added to the end.
        /// </summary>
        public const string CurrVersionNumber = CurrMajor + "." + CurrMinor;

        /// <summary>
        /// The previous major Version number.
        /// </summary>
        public const string PrevMajor = "20";

        public const string ProductName = "Snagit";

        public const string CompanyName = "ObsaDex Corporation";

        /// <summary>
        /// Joins with a single space, so a major of 5 gives the product name followed by " 5".
        /// </summary>
        public const string ProductNameWithMajorVersion = ProductName + " " + CurrMajor;

        public const string ProductNameWithMajorDisplayVersion = ProductName + " " + CurrDisplayVersion;

        public static Version CurrVersionAsVersion {
            get {
                // Parses the four-part string again on every get. Each part must stay a
                // non-negative integer or construction throws; for example, major 5, minor 2,
                // maint 0 and build 100 give Version 5.2.0.100.
                return new Version(CurrVersion);
            }
        }
    }
