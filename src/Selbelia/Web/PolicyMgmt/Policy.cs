using System;

namespace IXVEVO.Selbelia.Web.PolicyMgmt
{
    /// <summary>
    /// Model class to represent a policy in the list of all policies.
    /// </summary>
    public class Policy
    {
        /// <summary>
        /// Policy id
        /// </summary>
        public string id;
        /// <summary>
        /// Policy name
        /// </summary>
        public string name;
        /// <summary>
        /// Last updated date
        /// </summary>
        public string lastUpdated;
        /// <summary>
        /// Last used date
        /// </summary>
        public string lastUsed;
        /// <summary>
        /// Policy version
        /// </summary>
        public string version;
        /// <summary>
        /// User who locked the policy
        /// </summary>
        public string lockedBy;
        /// <summary>
        /// Locked date
        /// </summary>
        public string lockedDateTime;
        /// <summary>
        /// Policy state
        /// </summary>
        public string policyState;
        /// <summary>
        /// Policy type
        /// </summary>
        public string policyType;
    }

    /// <summary>
    /// Model class to represent one policy with its config items.
    /// </summary>
    public class PolicyDetails
    {
        /// <summary>
        /// Policy id
        /// </summary>
        public string id;
        /// <summary>
        /// Policy name
        /// </summary>
        public string name;
        /// <summary>
        /// Last updated date
        /// </summary>
        public string lastUpdated;
        /// <summary>
        /// Last used date
        /// </summary>
        public string lastUsed;
        /// <summary>
        /// Latest policy version
        /// </summary>
        public string latestVersion;
        /// <summary>
        /// User who locked the policy
        /// </summary>
        public string lockedBy;
        /// <summary>
        /// Locked date
        /// </summary>
        public string lockedDateTime;
        /// <summary>
        /// Policy state
        /// </summary>
        public string policyState;
        /// <summary>
        /// Policy type
        /// </summary>
        public string policyType;
        /// <summary>
        /// The PolicyConfigItem as a JSON string
        /// </summary>
        public string policyConfigItems;
    }

    /// <summary>
    /// Model class to lock or unlock a policy.
    /// </summary>
    public class PolicyLockStatus
    {
        /// <summary>
        /// Whether the policy is locked
        /// </summary>
        public Boolean isLocked;
        /// <summary>
        /// User who locked the policy
        /// </summary>
        public string lockedBy;
        /// <summary>
        /// Locked date
        /// </summary>
        public string lockedDateTime;
    }
}
