using System;
using System.Globalization;
using System.IO;

namespace tests
{
    /// <summary>
    /// What the stand-ins of stubs/ were built with, read off their files beside the tests.
    /// </summary>
    static class StubBuild
    {
        /// <summary>
        /// The C compiler's __DATE__ ("Mmm dd yyyy") of the day the stand-in file was built.
        /// </summary>
        public static string Date(string stubFile)
        {
            DateTime d = File.GetLastWriteTime(Path.Combine(AppContext.BaseDirectory, stubFile));
            // InvariantCulture keeps MMM in English, and {1,2} pads a one-digit day with a space,
            // so day 5 yields two spaces after the month.
            return string.Format(CultureInfo.InvariantCulture, "{0:MMM} {1,2} {0:yyyy}", d, d.Day);
        }
    }
}
