using Microsoft.Win32;
using Xunit;

namespace AutoPdfSeAddIn.Tests
{
    public class RegisterTests
    {
        private const string Key = @"CLSID\{2B4FC491-6BFD-47F7-9DD3-758D69CEDF49}";

        [Fact]
        public void RegisterWritesTheHostsKeysAndUnregisterRemovesThem()
        {
            string assembly = typeof(AddIn).Assembly.Location;

            Assert.Equal(0, Regasm.Program.Main(new[] { assembly }));
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(Key))
            {
                // GetValue must return the int 1, so AutoConnect has to be stored as a number, not
                // as the string "1".
                Assert.Equal(1, key.GetValue("AutoConnect"));
                Assert.Equal("AutoPdfSeAddIn", key.GetValue("409"));
                Assert.NotNull(key.OpenSubKey(@"Implemented Categories\{26B1D2D1-2B03-11d2-B589-080036E8B802}"));
                Assert.NotNull(key.OpenSubKey(@"Environment Categories\{08244193-B78D-11d2-9216-00C04F79BE98}"));
            }

            Assert.Equal(0, Regasm.Program.Main(new[] { "/u", assembly }));
            Assert.Null(Registry.ClassesRoot.OpenSubKey(Key));
        }
    }
}
