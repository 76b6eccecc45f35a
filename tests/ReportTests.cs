/*
 * Tests reports built on groups from AssessedGroup. That helper creates two devices in a new
 * group, a policy holding ConfigJson, and either an assessment task or an assessment and
 * remediation task. ConfigJson includes two labels, one high and one low severity. Most expected
 * counts therefore come from two devices times two labels.
 */
using System.IO;
using System.Linq;
using System.Text;
using IXVEVO.Selbelia.Web.ReportsMgmt;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    public class ReportTests
    {
        [Fact]
        public void RetrieveSummaryReports_gives_the_assessed_devices_of_a_group()
        {
            var manager = SignedIn();
            var group = AssessedGroup(manager, false);

            // The summary of an assessed group lists both devices, each with High assessment
            // status.
            var report = manager.RetrieveSummaryReports(new DeviceSummaryReport { reportType = ReportType.Assessed, groupId = group.id }).Result;

            Assert.Equal("Assessed", report.reportType);
            Assert.Equal(2, report.devices.Count);
            Assert.All(report.devices, d => Assert.Equal("High", d.assessmentStatus));
        }

        [Fact]
        public void RetrieveDetailedReports_gives_the_items_assessed_on_a_device()
        {
            var manager = SignedIn();
            var group = AssessedGroup(manager, false);
            // The group's first member is used for the detailed report.
            var deviceId = Server.members[group.id][0];

            var report = manager.RetrieveDetailedReports(new DeviceDetailsReport { deviceId = deviceId, reportType = "Assessed" }).Result;

            Assert.Equal(deviceId, report.policyDetailsReport.id);
            var items = report.policyDetailsReport.policyAssessed.Single().policyItemAssessed;
            // Only the two included labels are assessed. Telnet, which has Include false, does not
            // appear.
            Assert.Equal(new[] { "Admin password", "Allowed hosts" }, items.Select(i => i.policyItem));
            Assert.Equal(new[] { "high", "low" }, items.Select(i => i.severityType));
        }

        [Fact]
        public void PolicyItemsAssessedReports_counts_each_item_per_severity()
        {
            var manager = SignedIn();
            var group = AssessedGroup(manager, false);

            var items = manager.PolicyItemsAssessedReports(new PolicyItemsAssessedFilter { groupId = group.id }).Result;

            Assert.Equal(new[] { "Admin password", "Allowed hosts" }, items.Select(i => i.name));
            // Both devices fail the high-severity label, so its high count is 2.
            Assert.Equal(2, items[0].severityDetails.Single(s => s.severity == "high").count);
        }

        [Fact]
        public void RecommendationsScore_counts_the_recommendations_of_a_group()
        {
            var manager = SignedIn();
            var assessed = manager.RecommendationsScore(AssessedGroup(manager, false).id).Result;
            var remediated = manager.RecommendationsScore(AssessedGroup(manager, true).id).Result;

            // Without remediation, two devices times one high label gives 2 high failures and two
            // times one low label gives 2 low failures, with nothing passing.
            Assert.Equal(2, assessed.numRecsHighSeverityNoPass);
            Assert.Equal(2, assessed.numRecsLowSeverityNoPass);
            Assert.Equal(0, assessed.numRecsPass);
            // After remediation all four device-label pairs pass, and numPLsHighSeverityWithPass
            // is 2.
            Assert.Equal(4, remediated.numRecsPass);
            Assert.Equal(2, remediated.numPLsHighSeverityWithPass);
        }

        [Fact]
        public void ExportSummaryReportsAsPdf_takes_the_executive_route_only_for_the_executive_report()
        {
            var manager = SignedIn();
            var group = AssessedGroup(manager, false);
            // A fresh temporary folder keeps the exported files apart from other runs.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);

            manager.ExportSummaryReportsAsPdf(Path.Combine(folder, "executive.pdf"), new DeviceSummaryReport { reportType = ReportType.Executive, groupId = group.id }).Wait();
            // Only the Executive report type takes the executive export route.
            Assert.EndsWith("/exportExecutiveSummaryReportsAsPdf", Server.LastPath);
            // An older file is written first. The export must overwrite it, because the later
            // checks expect the file to start with the PDF header.
            File.WriteAllText(Path.Combine(folder, "summary.pdf"), "an older report");
            manager.ExportSummaryReportsAsPdf(Path.Combine(folder, "summary.pdf"), new DeviceSummaryReport { reportType = ReportType.Assessed, groupId = group.id }).Wait();
            Assert.EndsWith("/exportSummaryReportsAsPdf", Server.LastPath);

            // The bytes are read as ASCII to search for the text the server writes into each PDF.
            var executive = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "executive.pdf")));
            var summary = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "summary.pdf")));
            Assert.StartsWith("%PDF-", executive);
            Assert.Contains("(Executive summary: Assessed) '", executive);
            Assert.StartsWith("%PDF-", summary);
            Assert.Contains("(Summary report: Assessed) '", summary);
            Assert.EndsWith("%%EOF\n", summary);
        }
    }
}
