using System;

namespace IXVEVO.Selbelia.Web.TaskMgmt
{
    /// <summary>
    /// AccessmentJob
    /// </summary>
    public class AccessmentJob
    {
        /// <summary>
        /// Job id
        /// </summary>
        public string jobId;
        /// <summary>
        /// Job name
        /// </summary>
        public string name;

        /// <summary>
        /// Group id
        /// </summary>
        public string groupId;
        /// <summary>
        /// Group name
        /// </summary>
        public string groupName;
        /// <summary>
        /// policyId
        /// </summary>
        public string policyId;
        /// <summary>
        /// Policy name
        /// </summary>
        public string policyName;
        /// <summary>
        /// Group repeat cycle
        /// </summary>
        public string repeatCycle;
        /// <summary>
        /// Repeat start time
        /// </summary>
        public string startTime;
        /// <summary>
        /// Job status
        /// </summary>
        public string status;
        /// <summary>
        /// Job status detail
        /// </summary>
        public string statusDetail;
        /// <summary>
        /// Job last run date
        /// </summary>
        public string lastRunDate;
        /// <summary>
        /// Job next run date
        /// </summary>
        public string nextRunDate;
        /// <summary>
        /// Job type
        /// </summary>
        public string type;

    }

    /// <summary>
    /// AssessmentAndRemediationJob
    /// </summary>
    public class AssessmentAndRemediationJob
    {
        /// <summary>
        /// Job unique id
        /// </summary>
        public string jobId;
        /// <summary>
        /// Job name
        /// </summary>
        public string name;
        /// <summary>
        /// Group id
        /// </summary>
        public string groupId;
        /// <summary>
        /// Group name
        /// </summary>
        public string groupName;
        /// <summary>
        /// Policy id
        /// </summary>
        public string policyId;
        /// <summary>
        /// policyName
        /// </summary>
        public string policyName;
        /// <summary>
        /// repeatCycle
        /// </summary>
        public string repeatCycle;
        /// <summary>
        /// Job start time
        /// </summary>
        public string startTime;
        /// <summary>
        /// Job status
        /// </summary>
        public string status;
        /// <summary>
        /// Job status detail
        /// </summary>
        public string statusDetail;
        /// <summary>
        /// Job last Run date
        /// </summary>
        public string lastRunDate;
        /// <summary>
        /// Job next run date
        /// </summary>
        public string nextRunDate;
        /// <summary>
        /// Whether email should be sent to user
        /// </summary>
        public Boolean sendEmail;
        /// <summary>
        /// Job type
        /// </summary>
        public string type;

    }

    /// <summary>
    /// Job
    /// </summary>
    public class Job
    {
        /// <summary>
        /// Job unique id
        /// </summary>
        public string id;
        /// <summary>
        /// Job name
        /// </summary>
        public string name;
        /// <summary>
        /// Job type
        /// </summary>
        public string type;
        /// <summary>
        /// Job group name
        /// </summary>
        public string groupName;
        /// <summary>
        /// Job policy Name
        /// </summary>
        public string policyName;
        /// <summary>
        /// Job status
        /// </summary>
        public string status;
        /// <summary>
        /// Job status detail
        /// </summary>
        public string statusDetail;
        /// <summary>
        /// Job last run date
        /// </summary>
        public string lastRunDate;
        /// <summary>
        /// Job next run date
        /// </summary>
        public string nextRunDate;
        /// <summary>
        /// Job repeat cycle
        /// </summary>
        public string repeatCycle;
        /// <summary>
        /// Whether email can be send to users
        /// </summary>
        public Boolean sendEmail;
    }
}
