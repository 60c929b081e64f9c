/*
 * Tests the shared SiCConfigurationManagerBase against JSON files in a new temporary folder for
 * each test. The constructor points the JSON helper at that folder, sets the version and calls
 * Deinitialize; Dispose calls Deinitialize again and deletes the folder. Several tests call
 * Deinitialize between writing and reading back. Saved files land in a folder named after the
 * major and minor version.
 */
using System;
using System.IO;
using SiConfiguration;
using Xunit;

namespace Tests.SiConfiguration
{
    public class SiCConfigurationManagerBaseTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// GUID-named folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// This is a singleton, so its state carries over between tests unless the constructor and
        /// Dispose reset it.
        /// </summary>
        private readonly SiCConfigurationManagerBase manager = SiCConfigurationManagerBase.Instance;

        public SiCConfigurationManagerBaseTests()
        {
            SiCJsonConfigHelper.Instance.ConfigurationFilePath = folder;
            manager.Version = "5.2.1";
            manager.UseVersionSpecificSettings = false;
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
            // For version 5.2.1 the folder is named 5.2, without the third part.
            Assert.True(File.Exists(Path.Combine(folder, "5.2", "Installation.json")));
        }

        [Fact]
        public void RegionAndConfigValuesReadBackAfterDeinitialize()
        {
            // With no region stored, the read gives an empty string; a region set as a number is
            // read back as text.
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
        public void ReleaseStateIsTheSettingOfTheProductInTheConfigurationFileOfItsExecutable()
        {
            // The settings file is the executable path plus .config. ReleaseState is read from the
            // Configuration setting in the section named after Product.
            manager.ExecutablePath = Path.Combine(folder, "CEREC Ortho.exe");
            Directory.CreateDirectory(folder);
            File.WriteAllText(manager.ExecutablePath + ".config", "<configuration><applicationSettings><SiCerecOrthoGUI.Properties.Settings>"
                + "<setting name=\"Configuration\"><value>Release</value></setting></SiCerecOrthoGUI.Properties.Settings></applicationSettings></configuration>");

            manager.Product = "SiCerecOrthoGUI";
            Assert.Equal("Release", manager.ReleaseState);
            // A product without a matching section gives an empty string.
            manager.Product = "SiCerecGUI";
            Assert.Equal(string.Empty, manager.ReleaseState);
        }

        [Fact]
        public void FailedWriteKeepsTheLicenceAgreementRefused()
        {
            // A file where the version folder should be makes every write fail.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "5.2"), string.Empty);

            // The failed save is reported as false, and the accepted state is not kept in memory
            // either.
            Assert.False(manager.SetLicenseAgreementAccepted(true));
            Assert.False(manager.GetLicenseAgreementAccepted());
        }

        [Fact]
        public void SpellingsOfTheUserScopeShareItsFile()
        {
            manager.SetConfigInt(SiEConfigScope.CS_USER, SiEConfigSection.CS_RESPONSES, "Export", 2);
            manager.Deinitialize();

            // The two scope spellings and the two section names are expected to reach the same
            // stored value, written to User.json and not to Installation.json.
            Assert.Equal(2, manager.GetConfigInt(SiEConfigScope.CurrentUser, SiEConfigSection.TFCONFIG_NEVER_SHOW_AGAIN_SECTION, "Export", -1));
            Assert.True(File.Exists(Path.Combine(folder, "5.2", "User.json")));
            Assert.False(File.Exists(Path.Combine(folder, "5.2", "Installation.json")));
        }

        [Fact]
        public void SetValuesCountBesidesTheNamedOnesUntilTheSectionIsCleaned()
        {
            string[] names = { "EnableFeatureHints" };
            manager.SetConfigBool(SiEConfigScope.User, SiEConfigSection.CONFIG_SECTION_GUI, "EnableFeatureHints", true);
            manager.SetConfigString(SiEConfigScope.User, SiEConfigSection.CONFIG_SECTION_GUI, "Help", "IsOpen", "True");

            // The named EnableFeatureHints alone does not count. The Help value set beside it
            // counts only when the third argument is true.
            Assert.False(manager.HasRegistryKeyAnySetValues(SiEConfigScope.User, SiEConfigSection.CONFIG_SECTION_GUI, false, names));
            Assert.True(manager.HasRegistryKeyAnySetValues(SiEConfigScope.User, SiEConfigSection.CONFIG_SECTION_GUI, true, names));

            manager.CleanConfigurationSection(SiEConfigScope.User, SiEConfigSection.CONFIG_SECTION_GUI);
            manager.Deinitialize();

            // After cleaning, both reads fall back to their defaults, false and "-".
            Assert.False(manager.GetConfigBool(SiEConfigScope.User, SiEConfigSection.CONFIG_SECTION_GUI, "EnableFeatureHints", false));
            Assert.Equal("-", manager.GetConfigString(SiEConfigScope.User, SiEConfigSection.CONFIG_SECTION_GUI, "Help", "IsOpen", "-"));
        }

        [Fact]
        public void VersionSpecificValuesAreKeptApartOnlyWithVersionSpecificSettings()
        {
            manager.SetConfigInt(SiEConfigScope.GLOBAL, SiEConfigSection.RememberedAnswers, "Box", "Answer", 1, true);
            Assert.Equal(1, manager.GetConfigInt(SiEConfigScope.GLOBAL, SiEConfigSection.RememberedAnswers, "Box", "Answer", 0));

            manager.UseVersionSpecificSettings = true;
            manager.SetConfigInt(SiEConfigScope.GLOBAL, SiEConfigSection.RememberedAnswers, "Box", "Answer", 2, true);

            // With UseVersionSpecificSettings on, the second write goes to a separate value. The
            // plain read still gives 1, and only the read with both extra flags gives 2.
            Assert.Equal(1, manager.GetConfigInt(SiEConfigScope.GLOBAL, SiEConfigSection.RememberedAnswers, "Box", "Answer", 0));
            Assert.Equal(2, manager.GetConfigInt(SiEConfigScope.GLOBAL, SiEConfigSection.RememberedAnswers, "Box", "Answer", 0, true, true));
        }
    }
}
