using System;
using Bentley.MstnPlatformNET;
using FenteTec;

namespace HostExample
{
    // The host's part: open the DGN named by the first argument as the active file, then call each
    // public CmdEntry method named by the further arguments in turn.
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: HostExample.exe <dgn> [CmdEntry method ...]");
                return 2;
            }

            Session.Instance.OpenActiveDgnFile(args[0]);
            CmdEntry cmdEntry = new CmdEntry();
            for (int ii = 1; ii < args.Length; ++ii)
            {
                object result = typeof(CmdEntry).GetMethod(args[ii]).Invoke(cmdEntry, null);
                Console.WriteLine(null == result ? args[ii] : args[ii] + ": " + result);
            }
            return 0;
        }
    }
}
