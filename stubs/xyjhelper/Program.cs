// Stand-in for the helper program xyjhelper.exe that the updater fetches and starts:
// it only appends "xyjhelper started" to xyjhelper.log beside itself.
using System;
using System.IO;

namespace xyjhelper
{
    class Program
    {
        static void Main(string[] args)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xyjhelper.log"), "xyjhelper started\n");
        }
    }
}
