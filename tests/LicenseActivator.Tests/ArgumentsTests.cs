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
    }
}
