using System;
using System.IO;
using System.Xml;
using Welberix.Config;
using Xunit;

namespace Welberix.Tests.Config
{
    public class RefDataTests
    {
        [Fact]
        public void LoadsConfigFileBesideAssembly()
        {
            string strName = "refdata-test.config";
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(typeof(RefData).Assembly.Location), strName),
                "<config><section name=\"db\"><item name=\"Name\">main</item><item name=\"Port\">7654</item>" +
                "<item name=\"Debug\">True</item><multivalueitem name=\"Hosts\"><value order=\"2\">b</value>" +
                "<value order=\"1\">a</value></multivalueitem></section><section name=\"ui\"><item name=\"z\" order=\"2\">2</item>" +
                "<item name=\"y\" order=\"1\">1</item></section></config>");
            RefData refData = new RefData(strName);
            Assert.Equal("main", refData.GetStringValue("db", "Name"));
            Assert.Equal(7654, refData.GetIntegerValue("db", "Port"));
            Assert.True(refData.GetBooleanValue("db", "Debug"));
            Assert.Equal(2, refData.GetMultiValueData("db", "Hosts").Length);
            DSRefData.RefDataRow[] rows = refData.GetSection("ui");
            Assert.Equal(new[] { "y", "z" }, Array.ConvertAll(rows, r => r.Key));
            Assert.Throws<Exception>(() => refData.GetStringValue("db", "Missing"));
        }

        [Fact]
        public void PasswordIsSavedProtectedOnceAndReadBackPlain()
        {
            string strFile = Path.GetTempFileName();
            ConfigMgr mgrConfig = new ConfigMgr(strFile);
            XmlDocument xmlConfig = new XmlDocument();
            xmlConfig.LoadXml("<config><section name=\"db\"><item name=\"Password\">s3cret</item></section></config>");
            mgrConfig.SaveConfigFile(xmlConfig);
            Assert.DoesNotContain("s3cret", File.ReadAllText(strFile));
            // A document loaded from the saved file is saved again as it is.
            xmlConfig.LoadXml(File.ReadAllText(strFile));
            mgrConfig.SaveConfigFile(xmlConfig);
            RefData refData = new RefData();
            refData.LoadConfig(mgrConfig);
            Assert.Equal("s3cret", refData.GetStringValue("db", "Password"));
            File.Delete(strFile);
        }
    }
}
