/*
 * Copies six positional command-line arguments into the static SysData fields, then prints the
 * node settings and the derived title and age. The assignments come first because GetTitle and
 * GetPatientAge read those fields.
 */
using System;
using com.soltalin;

namespace Example
{
    // Usage: Example PatientID PatientName PatientDOB(yyyyMMdd) AccessionNumber Status UserCode
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Fewer than six arguments fails here with IndexOutOfRangeException before anything is
            // printed.
            SysData.PatientID = args[0];
            SysData.PatientName = args[1];
            SysData.PatientDOB = args[2];
            SysData.AccessionNumber = args[3];
            // Status must be an integer: int.Parse throws FormatException otherwise.
            SysData.Status = int.Parse(args[4]);
            SysData.UserCode = args[5];

            Console.WriteLine("SoftNodeID: " + SysData.SoftNodeID);
            Console.WriteLine("SoftNodeName: " + SysData.SoftNodeName);
            Console.WriteLine("RemoteSharePath: " + SysData.RemoteSharePath);
            Console.WriteLine("LocalPath: " + SysData.LocalPath);
            Console.WriteLine(SysData.GetTitle());
            Console.WriteLine("Age: " + SysData.GetPatientAge());
        }
    }
}
