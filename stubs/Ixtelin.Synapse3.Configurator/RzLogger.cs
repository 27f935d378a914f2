// Stand-in for the host's logger: writes each line to the trace log.
using System.Diagnostics;

namespace Ixtelin.Synapse3.Logging
{
    public static class RzLogger
    {
        public static void WriteLogs(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
