/*
 * Compile-time version and product-name strings, with CurrVersion parsed into a Version on demand.
 */
using System;

internal static class SnagitVersionConstants
{
    public const string CurrYear = "2023";
    public const string CurrMajor = "21";
    public const string CurrDisplayVersion = "2021";
    public const string CurrMinor = "4";
    public const string CurrMaint = "7";
    public const string CurrBuildNum = "25431";
    /// <summary>
    /// These version strings are separate literals, so changing one part, such as CurrMinor,
    /// requires editing CurrVersion, CurrVersionNoBuild and CurrVersionNumber to match.
    /// </summary>
    public const string CurrVersion = "21.4.7.25431";
    public const string CurrVersionNoBuild = "21.4.7";
    public const string CurrVersionNumber = "21.4";
    public const string PrevMajor = "20";

    public const string ProductName = "Snagit";
    public const string CompanyName = "ObsaDex Corporation";
    public const string ProductNameWithMajorVersion = "Snagit 21";
    public const string ProductNameWithMajorDisplayVersion = "Snagit 2021";

    /// <summary>
    /// A new Version is parsed on every access.
    /// </summary>
    public static Version CurrVersionAsVersion => new Version(CurrVersion);
}
