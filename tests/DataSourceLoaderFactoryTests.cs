/*
 * Checks that the factory picks the XAML loader for a file holding a definition and gives null for
 * a file that is not one.
 */
using System.IO;
using TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader;
using Xunit;

namespace TELVEVIO.CCW.MSP.XamlConfig.Tests
{
    public class DataSourceLoaderFactoryTests
    {
        [Fact]
        public void GetFileLoader_GivesTheXamlLoaderForADefinitionAndNullForAnotherFile()
        {
            string definition = TestHost.WriteDefinition("<Member Name=\"Speed\" DataType=\"INT\" />");
            // A temp file holding plain text, which no loader accepts.
            string other = Path.GetTempFileName();
            File.WriteAllText(other, "not a definition");

            Assert.IsType<XamlDataSourceLoader>(new DataSourceLoaderFactory().GetFileLoader(definition));
            Assert.Null(new DataSourceLoaderFactory().GetFileLoader(other));
        }
    }
}
