/*
 * Shows that SystemManagement.Instance reflects an edit to its XML file, by changing PageSize on
 * disk and reading it back.
 */
using System.IO;
using DRALEVIA.Configuration;
using Xunit;

namespace DRALEVIA.Tests
{
    /// <summary>Settings read as X.Instance from the XML files under config/ (copied beside the tests).</summary>
    public class SettingsTests
    {
        [Fact]
        public void AValueChangedInTheSettingsFileIsWhatInstanceReturns()
        {
            string path = SystemManagement.FilePath;
            string original = File.ReadAllText(path);
            Assert.Equal(20, SystemManagement.Instance.PageSize);
            try
            {
                File.WriteAllText(path, original.Replace("<PageSize>20</PageSize>", "<PageSize>37</PageSize>"));
                Assert.Equal(37, SystemManagement.Instance.PageSize);
            }
            finally
            {
                // The file is restored even when an assertion fails, so the next run again starts
                // from 20, which the first assertion requires.
                File.WriteAllText(path, original);
            }
        }
    }
}
