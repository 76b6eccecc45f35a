using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using IXVEVO.SCCM.Asset;
using IXVEVO.SCCM.DalvoTec;
using IXVEVO.Selbelia.Web.DiscoveryMgmt;
using IXVEVO.Selbelia.Web.GroupMgmt;
using IXVEVO.Selbelia.Web.PolicyMgmt;
using IXVEVO.Selbelia.Web.TaskMgmt;
using StandIn;
using Xunit;

// The library is a process-wide singleton, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>
    /// One stand-in for the whole test run, on a free port, and the library pointed at it.
    /// </summary>
    public static class StandInServer
    {
        public const string Url = "http://127.0.0.1";
        public static readonly int Port = FreePort();
        public static readonly ManagementServerStandIn Server = ManagementServerStandIn.Start(Port);
        private static int nextAddress;

        /// <summary>
        /// A policy with two labels included (high, low) and one left out; one value is a string,
        /// the other an array.
        /// </summary>
        public const string ConfigJson = @"{""policy:Policy"":{""@policy:PolicyVersion"":""1"",""policy:PolicyLabels"":{""policy:PolicyLabel"":[
            {""policy:Name"":""Admin password"",""policy:Include"":""true"",""policy:Severity"":""high"",""policy:Remediation"":""true"",""lscommon:LabelValue"":{""@lscommon:ValueType"":""string"",""lscommon:Value"":""secret""}},
            {""policy:Name"":""Allowed hosts"",""policy:Include"":""true"",""policy:Severity"":""low"",""lscommon:LabelValue"":{""lscommon:Value"":[""printer-a"",""printer-b""]}},
            {""policy:Name"":""Telnet"",""policy:Include"":""false"",""policy:Severity"":""medium""}]}}}";

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Initialize as a program does, then point the routes at the stand-in's port.
        /// </summary>
        public static SELBELIAManager Connect()
        {
            var manager = SELBELIAManager.Instance.Initialize(Url);
            manager.selbeliaAPI.Port = ":" + Port + "/";
            return manager;
        }

        public static SELBELIAManager SignedIn()
        {
            var manager = Connect();
            Assert.True(manager.SignIn(Server.UserName, Server.Password).Result);
            return manager;
        }

        /// <summary>
        /// Lets the next Initialize run again, as in a new process.
        /// </summary>
        public static void ForgetInitialize()
        {
            typeof(SELBELIAManager).GetField("IsInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>
        /// Loads the settings file again, as a new process does.
        /// </summary>
        public static ApplicationDataManager ReloadSettings()
        {
            var field = typeof(ApplicationDataManager).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static);
            var kept = field.GetValue(null);
            field.SetValue(null, null);
            var reloaded = ApplicationDataManager.Instance;
            field.SetValue(null, kept);
            return reloaded;
        }

        public static List<string> NewDevices(SELBELIAManager manager, int count, string groupId = null)
        {
            var addresses = Enumerable.Range(0, count).Select(i => "198.51.100." + ++nextAddress).ToList();
            manager.DiscoverDevices(new DiscoveryJob { ipAddresses = addresses, groupId = groupId }).Wait();
            return addresses.Select(a => Server.devices.Single(d => d.ipAddress == a).id).ToList();
        }

        public static string NewPolicy(SELBELIAManager manager, string name)
        {
            var policy = manager.CreatePolicy(new Policy { name = name, policyType = "BlankPolicy" }).Result;
            var details = manager.GetPolicyAsync(policy.id).Result;
            details.policyConfigItems = ConfigJson;
            manager.SavePolicy(details, null, policy.id, true).Wait();
            return policy.id;
        }

        /// <summary>
        /// A group of two devices, assessed (or assessed and remediated) against a new policy.
        /// </summary>
        public static Group AssessedGroup(SELBELIAManager manager, bool remediate)
        {
            var group = NewGroup(manager, remediate ? "Remediated" : "Assessed");
            NewDevices(manager, 2, group.id);
            var policyId = NewPolicy(manager, "Policy of " + group.name);
            if (remediate) {
                manager.CreateAssessmentAndRemediationTask(new AssessmentAndRemediationJob { name = "fix", groupId = group.id, policyId = policyId }).Wait();
            } else {
                manager.CreateAssessmentTask(new AccessmentJob { name = "check", groupId = group.id, policyId = policyId }).Wait();
            }
            return group;
        }

        public static Group NewGroup(SELBELIAManager manager, string name)
        {
            return manager.CreateGroup(new Group { name = name }).Result;
        }
    }
}
