/*
 * Tests group counts, creation, update, deletion, membership and listing by group filter. Groups
 * and devices pile up on the server across tests, so totals are compared with the server's own
 * collections, and each test checks the ids it created.
 */
using System.Linq;
using IXVEVO.Selbelia.Web.DeviceMgmt;
using IXVEVO.Selbelia.Web.GroupMgmt;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    public class GroupTests
    {
        [Fact]
        public void GetGroups_counts_all_devices_from_AllDevicesCount()
        {
            var manager = SignedIn();
            var group = NewGroup(manager, "Counted");
            NewDevices(manager, 2, group.id);

            var groups = manager.GetGroups().Result;

            // The total must come from the AllDevicesCount route, which is the last request
            // GetGroups makes.
            Assert.EndsWith("/AllDevicesCount", Server.LastPath);
            // RootAllDevices counts every device on the server, including those from earlier
            // tests, while the new group counts only its own two.
            Assert.Equal(Server.devices.Count, groups.Single(g => g.groupType == "RootAllDevices").devicesCount);
            Assert.Equal(2, groups.Single(g => g.id == group.id).devicesCount);
        }

        [Fact]
        public void A_group_is_created_updated_and_deleted()
        {
            var manager = SignedIn();
            // An extra group is kept to show that deleting removes only the group named.
            var kept = NewGroup(manager, "Kept");
            var group = NewGroup(manager, "Floor 1");
            // A group created with only a name is expected to come back as Custom, under Groups.
            Assert.Equal("Custom", group.groupType);
            Assert.Equal("Groups", group.parentGroupName);

            // Only a new name is sent for the existing id.
            manager.UpdateGroup(group.id, new Group { name = "Floor 2" }).Wait();
            Assert.Equal("Floor 2", Server.groups.Single(g => g.id == group.id).name);

            manager.DeleteGroup(group.id).Wait();
            Assert.DoesNotContain(Server.groups, g => g.id == group.id);
            Assert.Contains(Server.groups, g => g.id == kept.id);
        }

        [Fact]
        public void Devices_are_added_to_and_removed_from_the_group_named()
        {
            var manager = SignedIn();
            var first = NewGroup(manager, "First");
            var second = NewGroup(manager, "Second");
            var ids = NewDevices(manager, 3);
            manager.AddDevicesToGroup(first.id, ids).Wait();
            // Every device now belongs to both groups before the removal.
            manager.AddDevicesToGroup(second.id, ids).Wait();

            // Removing two devices from the second group must leave the first group whole and the
            // second holding only ids[2].
            manager.RemoveDevicesFromGroup(second.id, new RemoveDevice { deviceIds = ids.Take(2).ToList() }).Wait();

            Assert.Equal(ids, Server.members[first.id]);
            Assert.Equal(new[] { ids[2] }, Server.members[second.id]);
        }

        [Fact]
        public void DeviceAccessedSummaryReports_lists_the_devices_of_a_group()
        {
            var manager = SignedIn();
            var group = NewGroup(manager, "Listed by filter");
            var ids = NewDevices(manager, 2, group.id);
            // A device outside the group is added so the filter has something to leave out.
            NewDevices(manager, 1);

            var devices = manager.DeviceAccessedSummaryReports(new DeviceListFilter { groupId = group.id, includeGroups = true }).Result;

            Assert.Equal(ids, devices.Select(d => d.id));
            Assert.All(devices, d => Assert.Contains(d.groups, g => g.id == group.id));
        }
    }
}
