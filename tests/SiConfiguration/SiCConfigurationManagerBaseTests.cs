using System;
using System.IO;
using SiConfiguration;
using Xunit;

namespace Tests.SiConfiguration
{
    public class SiCConfigurationManagerBaseTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly SiCConfigurationManagerBase manager = SiCConfigurationManagerBase.Instance;

        public SiCConfigurationManagerBaseTests()
        {
            SiCJsonConfigHelper.Instance.ConfigurationFilePath = folder;
            manager.Version = "5.2.1";
            manager.Deinitialize();
        }

        public void Dispose()
        {
            manager.Deinitialize();
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LicenceAgreementIsRefusedUntilAcceptedAndSavedInTheVersionFolder()
        {
            Assert.False(manager.GetLicenseAgreementAccepted());

            Assert.True(manager.SetLicenseAgreementAccepted(true));
            manager.Deinitialize();

            Assert.True(manager.GetLicenseAgreementAccepted());
            Assert.True(File.Exists(Path.Combine(folder, "5.2", "Installation.json")));
        }

        [Fact]
        public void RegionAndConfigValuesReadBackAfterDeinitialize()
        {
            Assert.Equal(string.Empty, manager.GetRegion());

            manager.SetRegion(276);
            manager.SetConfigBool(SiEConfigScope.Installation, SiEConfigSection.Root, "ParticipateSoftwareImprovement", true);
            manager.SetCulture("de-DE");
            manager.Deinitialize();

            Assert.Equal("276", manager.GetRegion());
            Assert.True(manager.GetConfigBool(SiEConfigScope.Installation, SiEConfigSection.Root, "ParticipateSoftwareImprovement", false));
            Assert.Equal("de-DE", manager.GetCulture());
        }

        [Fact]
        public void FailedWriteKeepsTheLicenceAgreementRefused()
        {
            // A file where the version folder should be makes every write fail.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "5.2"), string.Empty);

            Assert.False(manager.SetLicenseAgreementAccepted(true));
            Assert.False(manager.GetLicenseAgreementAccepted());
        }
    }
}
