using Welberix.DALNENOR.Shared;
using Xunit;

namespace Welberix.Tests.Shared
{
    public class SharedTests
    {
        [Fact]
        public void CmdLineReadsValuesRepeatsAndHelp()
        {
            CmdLine cmdLine = new CmdLine(new[] { "/exportfile:C:\\out\\a.txt", "/Search:\"my search\"",
                "/addtarget:one", "/addtarget:two", "/subfolders", "plain" });
            Assert.Equal("C:\\out\\a.txt", cmdLine.getFlaggedArg("exportfile"));
            Assert.Equal("my search", cmdLine.getFlaggedArg("search"));
            Assert.Equal(new[] { "one", "two" }, cmdLine.getMultiFlaggedArg("addtarget"));
            Assert.True(cmdLine.isFlagged("subfolders"));
            Assert.False(cmdLine.isFlagged("format"));
            Assert.Equal("", cmdLine.getFlaggedArg("password"));
            Assert.False(cmdLine.isFlaggedHelp());
            Assert.True(new CmdLine(new[] { "/?" }).isFlaggedHelp());
        }

        [Fact]
        public void IPMgrValidatesExpandsAndCompares()
        {
            IPMgr mgr = new IPMgr();
            Assert.True(mgr.isValidIPAddress("10.0.0.255"));
            Assert.False(mgr.isValidIPAddress("10.0.0.256"));
            Assert.False(mgr.isValidIPAddress("10.0.0"));
            Assert.False(mgr.isValidHostName("bad_name"));
            Assert.True(mgr.isValidIPRange("10.0.0.254 - 10.0.1.1"));
            Assert.False(mgr.isValidIPRange("10.0.0.254"));
            Assert.Equal(4, mgr.getIPAddressCount("10.0.0.254 - 10.0.1.1"));
            Assert.Equal(0, mgr.getIPAddressCount("10.0.0.2 - 10.0.0.1"));
            Assert.Equal(new[] { "10.0.0.255", "10.0.1.0" }, mgr.getIPAddresses("10.0.0.255 - 10.0.1.0"));
            Assert.True(mgr.isInRange("10.0.0.1", "10.0.1.0", "10.0.0.200"));
            Assert.False(mgr.isInRange("10.0.0.1", "10.0.1.0", "10.0.1.1"));
        }
    }
}
