using System.Threading.Tasks;
using Xunit.Runner.InProc.SystemConsole;

namespace com.soltalin.Tests
{
    // The test program's entry point, in place of the one xunit.v3 generates. Its runner queues
    // a Task.Delay as the program ends; under Mono, a first timer made while the runtime shuts
    // down aborts the process after all tests passed, so one timer is made before the run.
    public static class EntryPoint
    {
        public static int Main(string[] args)
        {
            Task.Delay(1).Wait();
            return ConsoleRunner.Run(args).GetAwaiter().GetResult();
        }
    }
}
