/*
 * Defines a relative results folder path, built with Path.Combine so the separator suits the
 * platform, and a results file-name format with one {0} placeholder.
 */
using System.IO;

namespace SyroDor.LineSpeedMeter
{
    /// <summary>
    /// Important globals
    /// </summary>
    static partial class Constants
    {
        internal static readonly string DetailedResultsSubDirectory = Path.Combine(@"LineSpeedMeter", @"Results");
        internal const string ResultsFile = @"Results {0}.dat";

    } // class
} // namespace
