/*
 * ReloadSettings builds a second ApplicationDataManager from the saved file and puts the live
 * instance back. This lets the settings test compare two separate objects. The policy test
 * converts ConfigJson into objects and back again.
 */
using System.Collections.Generic;
using IXVEVO.SCCM.Asset;
using IXVEVO.SCCM.DalvoTec;
using IXVEVO.Selbelia.Web.PolicyMgmt;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    /// <summary>
    /// What works without a server: the settings file, policy JSON and the local display strings.
    /// </summary>
    public class OfflineTests
    {
        [Fact]
        public void A_saved_sign_in_is_read_back_when_the_settings_are_loaded_again()
        {
            var settings = ApplicationDataManager.Instance;
            settings.SELBELIA_Token = "{\"access_token\":\"saved\"}";
            settings.SELBELIA_Username = "bob";

            // SaveConfig writes the file that ReloadSettings reads into a fresh instance.
            settings.SaveConfig();

            var reloaded = ReloadSettings();
            // A distinct instance proves the values came from the file, not from memory.
            Assert.NotSame(settings, reloaded);
            Assert.Equal("{\"access_token\":\"saved\"}", reloaded.SELBELIA_Token);
            Assert.Equal("bob", reloaded.SELBELIA_Username);
        }

        [Fact]
        public void Policy_config_items_round_trip_with_string_and_array_values()
        {
            var manager = SELBELIAManager.Instance;

            var config = manager.GetPolicyConfigItem(new PolicyDetails { policyConfigItems = ConfigJson });
            // The parsed config is written back to JSON and parsed again, so the checks cover both
            // directions.
            var again = manager.GetPolicyConfigItem(new PolicyDetails { policyConfigItems = manager.GetPolicyJsonBeforeSave(config) });

            var labels = again.policy.policyLabels.labels;
            Assert.Equal("1", again.policy.PolicyVersion);
            // In ConfigJson the first label's value is a string, the second an array of two, and
            // the third has Include false. Each must keep that shape after the round trip.
            Assert.Equal("secret", labels[0].labelValue.value);
            Assert.Equal(new List<string> { "printer-a", "printer-b" }, labels[1].labelValue.value);
            Assert.Equal("false", labels[2].Include);
            // A null config is expected to give null JSON rather than throw.
            Assert.Null(manager.GetPolicyJsonBeforeSave(null));
        }

        [Fact]
        public void GetLocalDisplayStrings_reads_the_shipped_strings()
        {
            // The strings come from the library itself, so no sign-in is needed.
            var strings = SELBELIAManager.Instance.GetLocalDisplayStrings().Result;

            Assert.Equal("No information", strings["DeviceStatus_NoInformation"]);
            Assert.Equal("Executive", strings["ReportType_Executive"]);
        }
    }
}
