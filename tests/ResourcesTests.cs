/*
 * Ensures every string property of Resources has a value, so no declared text is missing from the
 * embedded resources.
 */
using System.Linq;
using Google.Play.Games.PcDeveloper.Tool.Properties;
using Xunit;

namespace Google.Play.Games.PcDeveloper.Tool.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryDeclaredStringIsEmbedded()
        {
            // GetValue with null reads each property statically; a null result means no text was
            // found for it.
            var missing = typeof(Resources).GetProperties()
                .Where(property => property.PropertyType == typeof(string) && property.GetValue(null) == null)
                .Select(property => property.Name);

            Assert.Empty(missing);
            // RegistryValueSelector maps these texts to hives by their literal names.
            Assert.Equal("HKEY_LOCAL_MACHINE", Resources.RegistryHiveLocalMachine);
        }
    }
}
