using Xunit;

public class WebServiceTests
{
    // The version check, feedback and error report (the crash report's calls) go to the web service
    // named by the setting, the stand-in on 127.0.0.1; the registry probe before each call stays in
    // force and refuses, so nothing is sent.
    [Fact]
    public void WebServiceCallsStayGatedByTheRegistryProbe()
    {
        Assert.StartsWith("http://127.0.0.1:", RegistryReader.RegistryPath);
        using (var service = new WebServiceStandIn(RegistryReader.RegistryPath, "99.0.0.0"))
        {
            string version;
            Assert.Equal(ServiceClient.ServiceResult.Failure, ServiceClient.Instance.DownloadVersionInfo(out version));
            Assert.Equal(ServiceClient.ServiceResult.Failure, ServiceClient.Instance.SendRegistration("<ExceptionReport />"));
            Assert.Equal(ServiceClient.ServiceResult.Failure, ServiceClient.Instance.SendFeedback("feedback"));
            Assert.Equal(0, service.Requests);
        }
    }
}
