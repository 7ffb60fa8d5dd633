using System;
using System.IO;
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
    }
}
