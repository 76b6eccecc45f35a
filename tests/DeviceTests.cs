/*
 * Tests device listing, discovery, deletion, credential verification and TLS enforcement. Devices
 * come from NewDevices, which discovers new addresses drawn from a counter and maps them back to
 * server ids. The server keeps devices from earlier tests, so each test narrows results to its own
 * ids.
 */
using System.Collections.Generic;
using System.Linq;
using IXVEVO.Selbelia.Web.DeviceMgmt;
using IXVEVO.Selbelia.Web.DiscoveryMgmt;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void GetAllDeviceList_gives_each_device_with_its_groups()
        {
            var manager = SignedIn();
            var group = NewGroup(manager, "Listed");
            var ids = NewDevices(manager, 2, group.id);

            // The full list also holds devices from other tests, so it is filtered to the two just
            // created.
            var listed = manager.GetAllDeviceList().Result.Where(d => ids.Contains(d.id)).ToList();

            Assert.Equal(2, listed.Count);
            Assert.All(listed, d => Assert.Contains(d.groups, g => g.id == group.id));
        }

        [Fact]
        public void DiscoverDevices_by_address_list_and_by_range()
        {
            var manager = SignedIn();

            var byList = manager.DiscoverDevices(new DiscoveryJob { discoveryJobName = "list", ipAddresses = new List<string> { "203.0.113.1", "203.0.113.2" } }).Result;
            // The range runs from .10 to .12 with both ends included, so three devices are
            // expected from it.
            var byRange = manager.DiscoverDevices(new DiscoveryJob { discoveryJobName = "range", startIPRange = "203.0.113.10", endIPRange = "203.0.113.12" }).Result;

            foreach (var address in new[] { "203.0.113.1", "203.0.113.2", "203.0.113.10", "203.0.113.11", "203.0.113.12" }) {
                Assert.Single(Server.devices, d => d.ipAddress == address);
            }
            // The list job is recorded with type "Discovery", and the range job keeps the name it
            // was given.
            Assert.Equal("Discovery", Server.jobs.Single(j => j.id == byList.discoveryJobId).type);
            Assert.Equal("range", Server.jobs.Single(j => j.id == byRange.discoveryJobId).name);
        }

        [Fact]
        public void DeleteDevices_removes_them()
        {
            var manager = SignedIn();
            var ids = NewDevices(manager, 3);

            manager.DeleteDevices(ids.Take(2).ToList()).Wait();

            // Intersecting with this test's ids ignores other devices and must leave only ids[2].
            Assert.Equal(new[] { ids[2] }, Server.devices.Select(d => d.id).Intersect(ids));
        }

        [Fact]
        public void VerifyJobs_checks_the_credentials_of_each_device()
        {
            var manager = SignedIn();
            var ids = NewDevices(manager, 2);
            // Only the first device gets a credential, even a blank one. Verification is expected
            // to report Success for it and NotTried for the second device, which has none.
            manager.SetDeviceCredentials(ids[0], new IXVEVO.Selbelia.Web.CredentialMgmt.Credential()).Wait();

            var job = manager.VerifyJobs(new VerifyDevices { Name = "verify two", DeviceIDs = ids }).Result;

            Assert.Equal("Verify", job.type);
            Assert.Equal("verify two", job.name);
            Assert.Equal(new[] { "Success", "NotTried" }, ids.Select(id => Server.devices.Single(d => d.id == id).credentialStatus));
        }

        [Fact]
        public void TLS_enforcement_is_enabled_and_disabled_per_device()
        {
            var manager = SignedIn();
            var ids = NewDevices(manager, 3);

            manager.EnableTLSEnforcement(ids).Wait();
            manager.DisableTLSEnforcement(ids.Take(1).ToList()).Wait();

            // Enabling all three and then disabling the first gives false, true, true in id order.
            Assert.Equal(new[] { false, true, true }, ids.Select(id => Server.devices.Single(d => d.id == id).enforceSslCertifcateValidation));
        }
    }
}
