/*
 * Tests that global and per-device credentials set through the manager reach the server's stores
 * and read back. The device test sets one device directly, sets two in one batch, and copies the
 * first device's credential to the last two.
 */
using System.Collections.Generic;
using System.Linq;
using IXVEVO.Selbelia.Web.CredentialMgmt;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    public class CredentialTests
    {
        [Fact]
        public void Global_credentials_are_set_and_read()
        {
            var manager = SignedIn();

            // Two fields are checked: the EWS password through the manager's read-back, and the
            // SNMP v3 user name directly in the server's store.
            manager.SetGlobalCredentials(new Credential { ewscredential = new Ewscredential { password = "ews-secret" }, snmpV3Devicecredential = new SnmpV3Devicecredential { userName = "snmp-user" } }).Wait();

            var read = manager.GetGlobalCredentials().Result;
            Assert.Equal("ews-secret", read.ewscredential.password);
            Assert.Equal("snmp-user", Server.globalCredential.snmpV3Devicecredential.userName);
        }

        [Fact]
        public void Device_credentials_are_set_read_and_copied()
        {
            var manager = SignedIn();
            var ids = NewDevices(manager, 5);

            manager.SetDeviceCredentials(ids[0], new Credential { pjlcredential = new Pjlcredential { password = "pjl-0" } }).Wait();
            // ids 1 and 2 receive one shared credential through a single DeviceCredential batch.
            manager.SetDeviceCredentials(new DeviceCredential { DeviceIds = ids.Skip(1).Take(2).ToList(), credential = new Credential { pjlcredential = new Pjlcredential { password = "pjl-12" } } }).Wait();
            // Copying from ids[0] to ids 3 and 4 gives them "pjl-0". That produces the expected
            // order pjl-0, pjl-12, pjl-12, pjl-0, pjl-0.
            manager.CopyAndPasteDeviceCredentials(ids[0], ids.Skip(3).ToList()).Wait();

            Assert.Equal("pjl-0", manager.GetDeviceCredentials(ids[0]).Result.pjlcredential.password);
            Assert.Equal(new[] { "pjl-0", "pjl-12", "pjl-12", "pjl-0", "pjl-0" }, ids.Select(id => Server.deviceCredentials[id].pjlcredential.password));
            // All five devices must be flagged hasCredentials, whether they were set directly, by
            // batch or by copy.
            Assert.All(ids, id => Assert.True(Server.devices.Single(d => d.id == id).hasCredentials));
        }
    }
}
