/*
 * xUnit tests that drive the wizard through its real controls, found by name. They check labels,
 * the Finish button, the license file written to the output folder, and Program.exitCode. Because
 * Program.exitCode is static and shared, each test first sets it to the opposite of the result it
 * expects, so only a change made by the step can pass. The service is either an HttpListener on
 * the loopback address or a port that nothing listens on.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using SelroVik.LicenseActivator.Controls;
using SelroVik.LicenseActivator.Properties;
using Xunit;

namespace SelroVik.LicenseActivator.Tests
{
    public class ActivationTests
    {
        [Fact]
        public void LicenseFileRouteCopiesTheFileAndBackKeepsTheChoice()
        {
            // A service URL is given even for the file route, because ArgumentsTests shows that a
            // missing one is rejected.
            string dir = Ui.ParseArguments("http://127.0.0.1:1/", "ETHERNET");
            string chosen = Path.Combine(dir, "chosen.lic");
            File.WriteAllText(chosen, "FEATURE demo\n");
            Program.exitCode = 1;

            using (var form = new MainForm())
            {
                form.Show();
                Ui.Find<RadioButton>(form, "rbtnLicenseFile").Checked = true;
                Ui.Find<TextBox>(form, "txtLicenseFile").Text = chosen;
                Ui.Find<Button>(form, "btnNext").PerformClick();
                // Results are checked only once Finish is enabled, which marks the end of step 2's
                // work.
                Ui.WaitFor(() => Ui.Find<Button>(form, "btnFinish").Enabled);

                Assert.Equal("FEATURE demo\n", File.ReadAllText(Path.Combine(dir, "license.lic")));
                Assert.Equal(Resources.LICENSE_ACTIVATION_SUCCESS, Ui.Find<Label>(form, "lblInfo").Text);
                Assert.Equal(0, Program.exitCode);

                // Back must show the same step 1 object, so the chosen path is still in its box.
                Ui.Find<Button>(form, "btnBack").PerformClick();

                Assert.Equal(chosen, Ui.Find<TextBox>(form, "txtLicenseFile").Text);
            }
        }

        [Fact]
        public void UnreadableLicenseFileShowsTheCopyError()
        {
            string dir = Ui.ParseArguments("http://127.0.0.1:1/", "ETHERNET");
            string missing = Path.Combine(dir, "missing.lic");
            string message = null;
            try
            {
                // Reading the missing file yields the platform's own exception text, which the
                // step is expected to put into ERROR_COPYING.
                File.ReadAllText(missing);
            }
            catch (IOException ex)
            {
                message = ex.Message;
            }
            Program.exitCode = 0;

            // The step is shown on its own, without MainForm, and does its work with no click.
            var step = new Step2Manual(missing);
            using (Ui.Show(step))
            {
                Ui.WaitFor(() => Program.exitCode == 1);

                Assert.Equal(string.Format(Resources.ERROR_COPYING, message), Ui.Find<Label>(step, "lblInfo").Text);
                Assert.False(Ui.Find<Button>(step, "btnFinish").Enabled);
                Assert.False(File.Exists(Path.Combine(dir, "license.lic")));
            }
        }

        [Fact]
        public void ServiceErrorShowsItsCodeAndReasonWithoutTheManualRoute()
        {
            var listener = new HttpListener();
            int port = FreePort();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string request = null;
            // Only the first request is answered, with a SOAP fault whose detail carries reason
            // 12; LicServiceManager turns that into error code 12. The body is stored in request
            // before the reply is sent, so it is set once the step has finished.
            listener.BeginGetContext(delegate(IAsyncResult result)
            {
                HttpListenerContext context = listener.EndGetContext(result);
                request = new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] fault = Encoding.UTF8.GetBytes(
                    "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
                    "<faultcode>soap:Server</faultcode><faultstring>No more licenses.</faultstring>" +
                    "<detail><reason>12</reason></detail></soap:Fault></soap:Body></soap:Envelope>");
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(fault, 0, fault.Length);
                context.Response.Close();
            }, null);
            string dir = Ui.ParseArguments("http://127.0.0.1:" + port + "/", "HOSTNAME");

            var step = new Step2Automatic("AB12C-DEF34-GH567-JK89L");
            try
            {
                using (RunToEnd(step))
                {
                    Assert.Contains("AB12C-DEF34-GH567-JK89L</orderId>", request);
                    Assert.Contains("HOSTNAME</Type>", request);
                    Assert.Equal(string.Format(Resources.ERROR_UNEXPECTED_ERROR, 12, "LicensesNumberExceeded"), Ui.Find<Label>(step, "lblCurrentInfo").Text);
                    Assert.False(Ui.Find<TextBox>(step, "txtCommErrorHostID").Visible);
                    Assert.Equal(1, Program.exitCode);
                    Assert.False(File.Exists(Path.Combine(dir, "license.lic")));
                }
            }
            finally
            {
                // Closed in finally so the port is released even when an assertion fails.
                listener.Close();
            }
        }

        [Fact]
        public void UnreachableServiceOffersTheManualRouteWithTheFirstHostID()
        {
            // Nothing listens on the port, so the call fails without a SOAP fault;
            // LicServiceManager rethrows that, and the step offers the manual route.
            Ui.ParseArguments("http://127.0.0.1:" + FreePort() + "/", "HOSTNAME;ETHERNET");

            var step = new Step2Automatic("AB12C-DEF34-GH567-JK89L");
            using (RunToEnd(step))
            {
                // The expected host ID is the machine name's UTF-8 bytes in hex: bytes 0x41 0x42
                // give 41-42 from BitConverter and 4142 once dashes are removed. HOSTNAME is
                // listed first, so its value is the one shown.
                string hostname = BitConverter.ToString(Encoding.UTF8.GetBytes(Environment.MachineName)).Replace("-", "");
                Assert.True(Ui.Find<TextBox>(step, "txtCommErrorHostID").Visible);
                Assert.Equal(hostname, Ui.Find<TextBox>(step, "txtCommErrorHostID").Text);
                Assert.Equal(Resources.CANCEL_BUTTON_TEXT, Ui.Find<Button>(step, "btnFinish").Text);
                Assert.Equal(1, Program.exitCode);
            }
        }

        /// <summary>
        /// Shows the step and waits until its work has ended, then returns its window.
        /// </summary>
        private static Form RunToEnd(Step2Automatic step)
        {
            // Set to 0 so that the later check for 1 proves the step itself recorded failure.
            Program.exitCode = 0;
            Form form = Ui.Show(step);
            Ui.WaitFor(() => Ui.Find<Button>(step, "btnFinish").Enabled);
            return form;
        }

        /// <summary>
        /// A port on this machine that nothing listens on.
        /// </summary>
        private static int FreePort()
        {
            // Port 0 lets the system pick a free port; stopping frees it again, so later
            // connections are refused unless something else takes it.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }
    }
}
