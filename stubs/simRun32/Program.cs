// Stand-in for simRun32.exe, the outside simulator runtime that runs PatientMonitor.xcfg and with
// it the capture module. It does no simulation or capture: it prints its arguments and working
// directory, then runs until it is killed or the process named by -PPID:<id> is gone.
using System;
using System.Diagnostics;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("simRun32 stand-in: {0} in {1}", String.Join(" ", args), Environment.CurrentDirectory);
        int parent = 0;
        foreach (String arg in args)
            if (arg.StartsWith("-PPID:")) parent = int.Parse(arg.Substring(6));
        while (true)
        {
            Thread.Sleep(500);
            if (parent <= 0) continue;
            try
            {
                if (Process.GetProcessById(parent).HasExited) return;
            }
            catch (ArgumentException)
            {
                return;
            }
        }
    }
}
