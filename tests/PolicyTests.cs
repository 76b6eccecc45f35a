/*
 * Tests creating, listing, reading, saving, deleting and locking policies, checked against the
 * server's policy store. A policy is created with CreatePolicy and read with GetPolicyAsync. It is
 * saved with SavePolicy, and the stored config JSON is compared with the output of
 * GetPolicyJsonBeforeSave.
 */
using System;
using System.Linq;
using IXVEVO.Selbelia.Web.PolicyMgmt;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    public class PolicyTests
    {
        [Fact]
        public void GetAllPolicies_lists_the_policies_created()
        {
            var manager = SignedIn();
            var first = manager.CreatePolicy(new Policy { name = "Office", policyType = "BlankPolicy" }).Result;
            var second = manager.CreatePolicy(new Policy { name = "Lab", policyType = "BlankPolicy" }).Result;

            var listed = manager.GetAllPoliciesAsync().Result;

            Assert.Equal("Office", first.name);
            Assert.Equal("New", second.policyState);
            // Policies from other tests are filtered out. Both new policies are expected to list
            // version "1".
            Assert.Equal(new[] { "1", "1" }, listed.Where(p => p.id == first.id || p.id == second.id).Select(p => p.version));
        }

        [Fact]
        public void A_policy_is_read_and_saved_with_its_config_items()
        {
            var manager = SignedIn();
            var id = manager.CreatePolicy(new Policy { name = "Saved", policyType = "BlankPolicy" }).Result.id;
            var details = manager.GetPolicyAsync(id).Result;
            // A freshly created policy has no config items yet, so GetPolicyConfigItem gives null.
            Assert.Null(manager.GetPolicyConfigItem(details));
            // The config to save is therefore parsed from ConfigJson instead.
            var config = manager.GetPolicyConfigItem(new PolicyDetails { policyConfigItems = ConfigJson });

            // Saving with true is expected to mark the policy Valid and raise its latest version
            // from 1 to 2.
            manager.SavePolicy(details, config, id, true).Wait();

            var saved = Server.policies.Single(p => p.id == id);
            Assert.Equal("Valid", saved.policyState);
            Assert.Equal("2", saved.latestVersion);
            // The stored items must match the manager's own JSON for this config, not the raw
            // ConfigJson text.
            Assert.Equal(manager.GetPolicyJsonBeforeSave(config), saved.policyConfigItems);
            var read = manager.GetPolicyConfigItem(manager.GetPolicyAsync(id).Result);
            // The read-back lists all three labels in order, including the one with Include false.
            Assert.Equal(new[] { "Admin password", "Allowed hosts", "Telnet" }, read.policy.policyLabels.labels.Select(l => l.Name));
        }

        [Fact]
        public void DeletePolicy_deletes_the_policy_named()
        {
            var manager = SignedIn();
            // A second policy is kept to show that only the named one is deleted.
            var kept = manager.CreatePolicy(new Policy { name = "Kept" }).Result;
            var deleted = manager.CreatePolicy(new Policy { name = "Deleted" }).Result;

            manager.DeletePolicy(deleted.id).Wait();

            Assert.DoesNotContain(Server.policies, p => p.id == deleted.id);
            Assert.Contains(Server.policies, p => p.id == kept.id);
        }

        [Fact]
        public void A_policy_is_locked_and_unlocked()
        {
            var manager = SignedIn();
            var id = manager.CreatePolicy(new Policy { name = "Locked" }).Result.id;
            // The lock time is sent in the sortable "s" date format.
            var when = DateTime.Now.ToString("s");

            manager.ChangePolicyLockStatus(id, new PolicyLockStatus { isLocked = true, lockedBy = "alice", lockedDateTime = when }).Wait();
            var status = manager.GetPolicyLockStatus(id).Result;
            Assert.True(status.isLocked);
            Assert.Equal("alice", status.lockedBy);
            // The locking user is also stored on the policy record on the server.
            Assert.Equal("alice", Server.policies.Single(p => p.id == id).lockedBy);

            // Unlocking sends only isLocked false, and the server is then expected to clear
            // lockedBy.
            manager.ChangePolicyLockStatus(id, new PolicyLockStatus { isLocked = false }).Wait();
            Assert.False(manager.GetPolicyLockStatus(id).Result.isLocked);
            Assert.Null(Server.policies.Single(p => p.id == id).lockedBy);
        }
    }
}
