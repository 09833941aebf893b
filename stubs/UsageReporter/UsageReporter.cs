// Stand-in for the maker's outside usage-report service: the report is written to the trace
// output instead of being sent anywhere.
namespace Helpers
{
    using System;
    using System.Diagnostics;

    internal static class UsageReporter
    {
        internal static void Report(string product, Version version, string channel)
        {
            Trace.WriteLine(string.Format("usage report: {0} {1} {2}", product, version, channel));
        }
    }
}
