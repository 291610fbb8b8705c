using System.IO;
using AutoUpdate;
using Xunit;

namespace Backend.Tests
{
    public class AutoUpdateTests
    {
        [Fact]
        public void IniFiles_writes_a_value_and_reads_it_back()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            try
            {
                var ini = new IniFiles(path);
                ini.IniWritevalue("Update", "Version", "1.0.1");
                // Writing the same key twice leaves one value, and the later write wins.
                ini.IniWritevalue("Update", "Version", "1.0.2");

                Assert.Equal("1.0.2", ini.IniReadvalue("Update", "Version"));
                // A missing key, or a key in a missing section, reads back as an empty string
                // rather than null.
                Assert.Equal("", ini.IniReadvalue("Update", "Url"));
                Assert.Equal("", ini.IniReadvalue("Other", "Version"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
