/*
 * Tests of Arguments.Parse and of how the program ends when a switch is missing. Switch names
 * match in any case, and a value is split off at its first '=' and kept as typed. The output path
 * gains a trailing backslash only when it lacks one, and host ID types are split at ';' with empty
 * entries kept. The second test runs the program as its own process and dismisses its error box
 * with a key press.
 */
using System.Diagnostics;
using SelroVik.LicenseActivator.Logic;
using Xunit;

namespace SelroVik.LicenseActivator.Tests
{
    public class ArgumentsTests
    {
        [Fact]
        public void SwitchesMatchInAnyCaseAndValuesStayAsGiven()
        {
            Arguments.Parse(new[] { "-LicServiceURL=http://Host/Svc?a=B", "-OUTPUTPATH=C:\\Lic=Dir", "-HostIdTypes=ETHERNET;;HOSTNAME" });

            Assert.Equal("http://Host/Svc?a=B", Arguments.LDSURL);
            Assert.Equal("C:\\Lic=Dir\\", Arguments.LicenseFilePath);
            Assert.Equal(new[] { "ETHERNET", "", "HOSTNAME" }, Arguments.HostidTypes);

            Arguments.Parse(new[] { "-licserviceurl=u", "-outputpath=D:\\Lic\\" });

            Assert.Equal("D:\\Lic\\", Arguments.LicenseFilePath);
        }

        [Fact]
        public void MissingOrEmptySwitchShowsTheErrorAndExitsWithFailure()
        {
            Assert.Equal(1, ExitCodeAfterTheErrorBox("-outputpath=/tmp"));
            Assert.Equal(1, ExitCodeAfterTheErrorBox("-licserviceurl=http://127.0.0.1:1/ -outputpath="));
        }

        /// <summary>
        /// Starts the program with these switches, presses Return on its error box once it shows,
        /// and returns the program's exit code.
        /// </summary>
        private static int ExitCodeAfterTheErrorBox(string switches)
        {
            using (Process program = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" " + switches) { UseShellExecute = false }))
            {
                // Blocks until a visible window named License Activator appears, then sends Return
                // to the focused window.
                Process.Start("xdotool", "search --sync --onlyvisible --name \"License Activator\"").WaitForExit();
                Process.Start("xdotool", "key Return").WaitForExit();
                // Waits at most 30 seconds; a timeout means the box was not dismissed or the
                // program did not exit.
                Assert.True(program.WaitForExit(30000), "the error box stayed");
                return program.ExitCode;
            }
        }
    }
}
