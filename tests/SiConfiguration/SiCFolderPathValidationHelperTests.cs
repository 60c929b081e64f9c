/*
 * Checks the folder path validator: a rooted path under the temp folder passes, while null, a bare
 * relative name, a name holding a NUL character and the path of an existing file are each refused.
 */
using System.IO;
using SiConfiguration.Validation;
using Xunit;

namespace Tests.SiConfiguration
{
    public class SiCFolderPathValidationHelperTests
    {
        [Fact]
        public void FullFolderPathIsValid()
        {
            Assert.True(SiCFolderPathValidationHelper.IsFolderPathValid(Path.Combine(Path.GetTempPath(), "PatientData")));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("PatientData")]
        [InlineData("Patient\0Data")]
        public void EmptyRelativeOrInvalidPathIsRefused(string path)
        {
            Assert.False(SiCFolderPathValidationHelper.IsFolderPathValid(path));
        }

        [Fact]
        public void ExistingFileIsRefused()
        {
            string file = Path.GetTempFileName();
            try
            {
                Assert.False(SiCFolderPathValidationHelper.IsFolderPathValid(file));
            }
            finally
            {
                // Deletes the empty file that GetTempFileName created, whether or not the
                // assertion passed.
                File.Delete(file);
            }
        }
    }
}
