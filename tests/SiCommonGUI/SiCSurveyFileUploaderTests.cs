using System;
using System.IO;
using System.Threading.Tasks;
using Evvovik.LoggingForwarderService;
using Evvovik.Discovery;
using Evvovik.Survey;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCSurveyFileUploaderTests
    {
        [Fact]
        public async Task SurveyFileReachesTheDiscoveredLoggingForwarder()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            using (var service = new LoggingForwarderServiceStandIn("key"))
            {
                Environment.SetEnvironmentVariable(DiscoveryClient.ServicesSetting, service.BaseAddress.ToString());
                try
                {
                    await new SiCSurveyFileUploader("key", file).UploadFile();

                    Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(service.Files.Values));
                    Assert.Empty(service.KeptProgress);
                }
                finally
                {
                    Environment.SetEnvironmentVariable(DiscoveryClient.ServicesSetting, null);
                    File.Delete(file);
                }
            }
        }
    }
}
