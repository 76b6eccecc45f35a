/*
 * Checks the system-management calls of a signed-in manager from `SignedIn` against the shared
 * `Server` object, looking at both the values returned and what `Server` recorded. The tests cover
 * reading and updating SMTP settings, SMTP verification against a local listener and a configured
 * entry, the request shape of an app-settings update, license counts drawn from `Server.devices`,
 * and display strings that are reused until `Server.Version` changes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using IXVEVO.SCCM.Asset;
using IXVEVO.Selbelia.Web.SystemMgmt;
using Newtonsoft.Json;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    public class SystemTests
    {
        [Fact]
        public void SMTP_settings_are_read_and_updated()
        {
            var manager = SignedIn();

            // Only entry "1" is updated, yet two entries with ids "1" and "2" come back, and
            // `Server.smtp[0]` then holds both recipients.
            manager.UpdateSMTPSettings("1", new SmtpSettings { server = "mail.example.org", port = 25, recipients = new List<string> { "ops@example.org", "it@example.org" } }).Wait();

            var settings = manager.GetSMTPSettings().Result;
            Assert.Equal(new[] { "1", "2" }, settings.Select(s => s.id));
            Assert.Equal("mail.example.org", settings[0].server);
            Assert.Equal(2, Server.smtp[0].recipients.Count);
        }

        [Fact]
        public void SMTP_is_verified_before_and_after_configuration()
        {
            var manager = SignedIn();
            // Port 0 makes the OS choose a free port, which is read back from `LocalEndpoint` for
            // the settings.
            var mail = new TcpListener(IPAddress.Loopback, 0);
            mail.Start();
            // Accepts one connection, sends a single CRLF-terminated "220" greeting line and
            // closes, which the test expects to count as a "Success" verification.
            var greeting = Task.Run(() => {
                using (var client = mail.AcceptTcpClient()) {
                    var writer = new StreamWriter(client.GetStream());
                    writer.Write("220 ready\r\n");
                    writer.Flush();
                }
            });

            var before = manager.VerifySMTPBeforeConfiguration(new SmtpSettings { server = "127.0.0.1", port = ((IPEndPoint)mail.LocalEndpoint).Port }).Result;
            // Waiting for the greeting task before `Stop` makes sure the one connection was served
            // before the listener goes away.
            greeting.Wait();
            mail.Stop();
            // Entry "2" points at the port from `FreePort`, and the test expects checking it to
            // give "Failed" with an error message.
            manager.UpdateSMTPSettings("2", new SmtpSettings { server = "127.0.0.1", port = FreePort() }).Wait();
            var configured = manager.VerifySMTPConfiguredInSystem("2").Result;

            Assert.Equal("Success", before.status);
            Assert.Equal("Failed", configured.status);
            Assert.NotNull(configured.errorMessage);
        }

        [Fact]
        public void UpdateAppSettings_puts_the_id_in_the_path_and_not_in_the_body()
        {
            var manager = SignedIn();
            var settings = manager.GetAppSettings().Result.Single();
            settings.enableRemediation = true;

            // The test expects the id to go into the request path, with the JSON body deserialized
            // as a dictionary having no "id" key, while `Server` still ends up with the same id
            // and the changed flag.
            manager.UpdateAppSettings(settings).Wait();

            Assert.Equal("/api/v1/appSettings/" + settings.id, Server.LastPath);
            Assert.DoesNotContain("id", JsonConvert.DeserializeObject<Dictionary<string, object>>(Server.LastBody).Keys);
            Assert.True(Server.appSettings.enableRemediation);
            Assert.Equal(settings.id, Server.appSettings.id);
        }

        [Fact]
        public void GetLicensesDetails_counts_the_devices_held()
        {
            var manager = SignedIn();
            NewDevices(manager, 2);

            var licenses = manager.GetLicensesDetails().Result;

            // Assigned licenses are expected to equal the devices `Server` holds, and available
            // ones to equal `TotalLicenses` minus that count.
            Assert.Equal(Server.devices.Count, licenses.licensesAssigned);
            Assert.Equal(Server.TotalLicenses - Server.devices.Count, licenses.licensesAvailable);
        }

        [Fact]
        public void GetDisplayStrings_reuses_the_kept_strings_until_the_server_version_changes()
        {
            var manager = SignedIn();
            var settings = ApplicationDataManager.Instance;
            // With the kept version equal to `Server.Version`, the kept JSON string is expected to
            // be returned as is.
            settings.SELBELIA_Version = Server.Version;
            settings.SELBELIA_DisplayString = "{\"kept\":\"from the settings\"}";

            Assert.Equal("from the settings", manager.GetDisplayStrings().Result["kept"]);

            // Appending ".1" makes the versions differ, so the strings must be fetched again, the
            // new version stored in the settings from `ReloadSettings`, and the string in the
            // shared instance replaced.
            Server.Version = Server.Version + ".1";
            var fetched = manager.GetDisplayStrings().Result;
            Assert.Equal("Not assessed", fetched["AssessmentStatus_NotAssessed"]);
            Assert.Equal(Server.Version, ReloadSettings().SELBELIA_Version);
            Assert.Contains("AssessmentStatus_NotAssessed", settings.SELBELIA_DisplayString);
        }
    }
}
