/*
 * Checks the task calls of a signed-in manager: each test builds a group, devices in it and a
 * policy through `NewGroup`, `NewDevices` and `NewPolicy`, then creates jobs on them. The tests
 * check job type and resolved names, update then read-back, the effect on `Server.devices` and
 * `Server.results`, and listing then deleting jobs.
 */
using System.Collections.Generic;
using System.Linq;
using IXVEVO.Selbelia.Web.TaskMgmt;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    public class TaskTests
    {
        [Fact]
        public void An_assessment_task_is_created_read_and_updated()
        {
            var manager = SignedIn();
            var group = NewGroup(manager, "Assess me");
            var ids = NewDevices(manager, 2, group.id);
            var policyId = NewPolicy(manager, "Assessing");

            // The job is created from the group and policy ids, and the result is expected to
            // carry the type "AssessOnly" and the policy's name.
            var job = manager.CreateAssessmentTask(new AccessmentJob { name = "nightly", groupId = group.id, policyId = policyId }).Result;
            // The update sends only a name, and reading the job back must show that name.
            manager.UpdateAssessmentTask(job.jobId, new AccessmentJob { name = "weekly" }).Wait();

            Assert.Equal("AssessOnly", job.type);
            Assert.Equal("Assessing", job.policyName);
            Assert.Equal("weekly", manager.GetAssessmentTask(job.jobId).Result.name);
            // After the task is created, each device in the group is expected to be rated "High"
            // with two recommendations.
            Assert.All(ids.Select(id => Server.devices.Single(d => d.id == id)), d => {
                Assert.Equal("High", d.assessmentStatus);
                Assert.Equal(2, d.numberOfRecommendations);
            });
        }

        [Fact]
        public void An_assessment_and_remediation_task_is_created_read_and_updated()
        {
            var manager = SignedIn();
            var group = NewGroup(manager, "Fix me");
            var ids = NewDevices(manager, 2, group.id);
            var policyId = NewPolicy(manager, "Fixing");

            var job = manager.CreateAssessmentAndRemediationTask(new AssessmentAndRemediationJob { name = "fix", groupId = group.id, policyId = policyId }).Result;
            // The update sets `sendEmail`, which the read-back must keep along with the new name.
            manager.UpdateAssessmentAndRemediationTask(job.jobId, new AssessmentAndRemediationJob { name = "fix again", sendEmail = true }).Wait();

            Assert.Equal("AssessAndRemediate", job.type);
            Assert.Equal("Fix me", job.groupName);
            var read = manager.GetAssessmentAndRemediationTask(job.jobId).Result;
            Assert.Equal("fix again", read.name);
            Assert.True(read.sendEmail);
            // `Server.results` is keyed by device id, and every assessed policy item of each
            // device must be "Completed".
            Assert.All(ids, id => Assert.All(Server.results[id].policyItemAssessed, i => Assert.Equal("Completed", i.recommendationState)));
        }

        [Fact]
        public void GetJobs_lists_the_jobs_and_DeleteJobs_removes_them()
        {
            var manager = SignedIn();
            var group = NewGroup(manager, "Jobs");
            var policyId = NewPolicy(manager, "Jobs");
            var first = manager.CreateAssessmentTask(new AccessmentJob { name = "one", groupId = group.id, policyId = policyId }).Result;
            var second = manager.CreateAssessmentAndRemediationTask(new AssessmentAndRemediationJob { name = "two", groupId = group.id, policyId = policyId }).Result;
            var ids = new List<string> { first.jobId, second.jobId };

            // Filtering by the two new ids leaves out any other jobs `Server` already holds, and
            // the names are expected in creation order.
            Assert.Equal(new[] { "one", "two" }, manager.GetJobs().Result.Where(j => ids.Contains(j.id)).Select(j => j.name));

            manager.DeleteJobs(ids).Wait();
            Assert.DoesNotContain(manager.GetJobs().Result, j => ids.Contains(j.id));
        }
    }
}
