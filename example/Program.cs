/*
 * Runs one session against the management server through the SELBELIAManager singleton. It signs
 * in first, then creates a group, discovers devices into it, lists the groups and reads the
 * licences, and finally signs out; each call blocks on its task with Result or Wait. The new
 * group's id is what the discovery job files its devices under, so creation must come before
 * discovery. Only the sign-in is wrapped in a catch, so an exception from any later call ends
 * Main.
 */
using System;
using System.Collections.Generic;
using IXVEVO.SCCM.DalvoTec;
using IXVEVO.Selbelia.Web.DiscoveryMgmt;
using IXVEVO.Selbelia.Web.GroupMgmt;

namespace Example
{
    /// <summary>
    /// Signs in to the management server, creates a group, discovers three devices into it, then
    /// lists the groups with their device counts and reads the licence details.
    /// Arguments: server URL (default http://127.0.0.1), user name, password.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1";
            var userName = args.Length > 1 ? args[1] : "admin";
            var password = args.Length > 2 ? args[2] : "admin";

            var manager = SELBELIAManager.Instance.Initialize(url);
            try {
                // A false result and a thrown exception both end the run with exit code 1.
                if (!manager.SignIn(userName, password).Result) {
                    Console.WriteLine("Sign-in failed");
                    return 1;
                }
            } catch (AggregateException ex) {
                // Flatten unwraps nested AggregateExceptions and GetBaseException reaches the
                // innermost cause, so the root failure's message is printed rather than the
                // wrapper's.
                Console.WriteLine("Sign-in failed: {0}", ex.Flatten().InnerException.GetBaseException().Message);
                return 1;
            }
            Console.WriteLine("Signed in to {0} as {1}", url, userName);

            // The HHmmss suffix, e.g. 143005 at 14:30:05, gives runs at different seconds distinct
            // group names.
            var group = manager.CreateGroup(new Group { name = "Example group " + DateTime.Now.ToString("HHmmss") }).Result;
            Console.WriteLine("Created group {0} ({1}), under {2}", group.name, group.id, group.parentGroupName);

            var discovery = manager.DiscoverDevices(new DiscoveryJob { discoveryJobName = "Example discovery", groupId = group.id, ipAddresses = new List<string> { "192.0.2.10", "192.0.2.11", "192.0.2.12" } }).Result;
            Console.WriteLine("Discovery job {0} done", discovery.discoveryJobId);

            Console.WriteLine("Groups:");
            foreach (var item in manager.GetGroups().Result) {
                Console.WriteLine("  {0,-28} {1,-15} {2} devices", item.name, item.groupType, item.devicesCount);
            }

            var licenses = manager.GetLicensesDetails().Result;
            Console.WriteLine("Licences: {0} assigned, {1} available, {2} in all", licenses.licensesAssigned, licenses.licensesAvailable, licenses.totalLicenses);

            manager.SignOut().Wait();
            Console.WriteLine("Signed out");
            return 0;
        }
    }
}
