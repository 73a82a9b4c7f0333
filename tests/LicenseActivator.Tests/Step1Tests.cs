/*
 * Tests Step1 through its real window and through its controller. The first test fills the four
 * order ID boxes and clicks Next, expecting the automatic route with the fragments joined by
 * hyphens. It then selects the license file option and expects only the manual route, carrying the
 * file path. The second test checks fragment validation directly.
 */
using System.IO;
using System.Windows.Forms;
using SelroVik.LicenseActivator.Controls;
using SelroVik.LicenseActivator.Logic;
using Xunit;

namespace SelroVik.LicenseActivator.Tests
{
    public class Step1Tests
    {
        [Fact]
        public void NextRaisesTheChosenRouteWithItsInput()
        {
            var step1 = new Step1();
            // Disposing the returned form at the end of the using block closes the window.
            using (Ui.Show(step1))
            {
                string orderID = null;
                string licenseFilePath = null;
                // Each handler records what its route passes, so the assertions show which event
                // fired.
                step1.AutomaticActivationRequested += delegate { orderID = step1.OrderID; };
                step1.ManualActivationRequested += delegate(object sender, ManualActivationRequestEventArgs e) { licenseFilePath = e.LicenseFilePath; };

                string[] fragments = { "AB12C", "DEF34", "GH567", "JK89L" };
                for (int i = 0; i < fragments.Length; i++)
                    Ui.Find<TextBox>(step1, "txtOrderID" + (i + 1)).Text = fragments[i];
                Ui.Find<Button>(step1, "btnNext").PerformClick();

                Assert.Equal("AB12C-DEF34-GH567-JK89L", orderID);
                Assert.Null(licenseFilePath);

                // GetTempFileName creates a real empty file, so the path names an existing file.
                string file = Path.GetTempFileName();
                Ui.Find<RadioButton>(step1, "rbtnLicenseFile").Checked = true;
                Ui.Find<TextBox>(step1, "txtLicenseFile").Text = file;
                // Clearing orderID lets the later null check show that the automatic route did not
                // fire again.
                orderID = null;
                Ui.Find<Button>(step1, "btnNext").PerformClick();

                Assert.Equal(file, licenseFilePath);
                Assert.Null(orderID);
            }
        }

        [Fact]
        public void OrderIDFragmentsAreUpToFiveCapitalsOrDigits()
        {
            var controller = new Step1Controller();

            // An empty fragment and a three-character fragment both pass, while lowercase, a
            // hyphen or six characters fail.
            Assert.True(controller.IsValidOrderIDFragment(""));
            Assert.True(controller.IsValidOrderIDFragment("AB12C"));
            Assert.True(controller.IsValidOrderIDFragment("AB1"));
            Assert.False(controller.IsValidOrderIDFragment("ab12c"));
            Assert.False(controller.IsValidOrderIDFragment("AB-2C"));
            Assert.False(controller.IsValidOrderIDFragment("AB12CD"));
        }
    }
}
