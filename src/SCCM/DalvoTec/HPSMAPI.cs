/*
 * Builds a lookup from each CMD value to a relative REST path and HTTP verb. The HPSMAPI
 * constructor fills the info dictionary through AddInfo, and callers read an entry by CMD. Paths
 * containing {0} expect one value in that slot. The class also exposes a port suffix and separate
 * copies of several templated paths as plain fields. A Json.NET contract resolver makes
 * serialization read and write every instance property and field, public or not.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;

namespace IXVEVO.SCCM.DalvoTec
{
    /// <summary>
    /// A plain holder whose fields stay null, or AnyCommand, until AddInfo sets them.
    /// </summary>
    public class APIInfo
    {
        public CMD enumCMD;
        public string URI;
        public string httpMethod;

        public APIInfo()
        {

        }
    }

    // 
    // IXVEVO Secure Manager web service APIs
    // 
    public class HPSMAPI
    {
        /// <summary>
        /// Public and writable, so other code can replace or change entries after construction.
        /// Each CMD appears at most once.
        /// </summary>
        public Dictionary<CMD, APIInfo> info;

        /// <summary>
        /// Several paths are shared by more than one command. For example, api/v1/Policies/{0}
        /// serves GetPolicy (GET), SavePolicy (PUT) and DeletePolicy (DELETE), so the verb alone
        /// tells them apart.
        /// </summary>
        public HPSMAPI()
        {
            info = new Dictionary<CMD, APIInfo>();

            AddInfo(CMD.SignIn, "api/v1/signin", "POST");
            AddInfo(CMD.SignOut, "api/v1/signout", "POST");
            AddInfo(CMD.DiscoveryJobs, "api/v1/DiscoveryJobs", "POST");
            // The query string is already part of the path. Any further parameter must be appended
            // with '&' rather than '?'.
            AddInfo(CMD.GetAllDeviceList, "api/v1/devices?includeGroups=true", "GET");
            AddInfo(CMD.DeleteDevices, "api/v1/devices", "DELETE");
            AddInfo(CMD.VerifyJobs, "api/v1/VerifyJobs", "POST");

            AddInfo(CMD.GetAllPolicies, "api/v1/Policies", "GET");
            AddInfo(CMD.CreatePolicy, "api/v1/Policies", "POST");
            AddInfo(CMD.SavePolicy, "api/v1/Policies/{0}", "PUT");
            AddInfo(CMD.GetPolicy, "api/v1/Policies/{0}", "GET");
            AddInfo(CMD.DeletePolicy, "api/v1/Policies/{0}", "DELETE");

            AddInfo(CMD.GetGroups, "api/v1/Groups", "GET");
            AddInfo(CMD.CreateGroup, "api/v1/Groups", "POST");
            AddInfo(CMD.DeleteGroup, "api/v1/Groups/{0}", "DELETE");
            AddInfo(CMD.UpdateGroup, "api/v1/Groups/{0}", "PUT");
            AddInfo(CMD.AddDevicesToGroup, "api/v1/Groups/{0}/devices", "POST");
            AddInfo(CMD.RemoveDevicesFromGroup, "api/v1/Groups/{0}/devices", "DELETE");

            AddInfo(CMD.CreateAssessmentTask, "api/v1/AssessmentJobs", "POST");
            AddInfo(CMD.GetAssessmentTask, "api/v1/AssessmentJobs/{0}", "GET");
            AddInfo(CMD.UpdateAssessmentTask, "api/v1/AssessmentJobs/{0}", "PUT");
            AddInfo(CMD.CreateAssessmentAndRemediationTask, "api/v1/AssessmentAndRemediationJobs", "POST");
            AddInfo(CMD.GetAssessmentAndRemediationTask, "api/v1/AssessmentAndRemediationJobs/{0}", "GET");
            AddInfo(CMD.UpdateAssessmentAndRemediationTask, "api/v1/AssessmentAndRemediationJobs/{0}", "PUT");

            // DeleteJobs and GetJobs use the same path with no {0} slot and differ only by verb.
            AddInfo(CMD.DeleteJobs, "api/v1/Jobs", "DELETE");
            AddInfo(CMD.GetJobs, "api/v1/Jobs", "GET");

            AddInfo(CMD.RetrieveSummaryReports, "api/v1/retrieveSummaryReports", "POST");
            AddInfo(CMD.RetrieveDetailedReports, "api/v1/retrieveDetailedReports", "POST");
            AddInfo(CMD.PolicyItemsAssessedReports, "api/v1/PolicyItemsAssessedReports", "POST");
            AddInfo(CMD.RecommendationsScore, "api/v1/RecommendationsScore/{0}", "GET");
            AddInfo(CMD.DeviceAccessedSummaryReports, "api/v1/DeviceList", "POST");
            AddInfo(CMD.ExportSummaryReportsAsPdf, "api/v1/exportSummaryReportsAsPdf", "POST");
            AddInfo(CMD.ExportExecutiveSummaryReportsAsPdf, "api/v1/exportExecutiveSummaryReportsAsPdf", "POST");

            AddInfo(CMD.SetGlobalCredentials, "api/v1/GlobalCredentials", "PUT");
            AddInfo(CMD.GetGlobalCredentials, "api/v1/GlobalCredentials", "GET");
            AddInfo(CMD.SetMultiDeviceCredentials, "api/v1/DeviceCredentials", "PUT");
            AddInfo(CMD.GetDeviceCredentials, "api/v1/devices/{0}/Credentials", "GET");
            AddInfo(CMD.SetDeviceCredentials, "api/v1/devices/{0}/Credentials", "PUT");
            AddInfo(CMD.CopyAndPasteDeviceCredentials, "api/v1/Devices/{0}/CopyAndPasteCredentials", "POST");

            AddInfo(CMD.GetSMTPSettings, "api/v1/SmtpSettings", "GET");
            AddInfo(CMD.UpdateSMTPSettings, "api/v1/SmtpSettings/{0}", "PUT");
            AddInfo(CMD.VerifySMTPConfiguredInSystem, "api/v1/SmtpSettings/{0}/Verify", "POST");
            AddInfo(CMD.VerifySMTPBeforeConfiguration, "api/v1/SmtpSettings/Verify", "POST");
            AddInfo(CMD.EnableTLSEnforcement, "api/v1/devices/enableTlsEnforcement", "POST");
            AddInfo(CMD.DisableTLSEnforcement, "api/v1/devices/disableTlsEnforcement", "POST");

            AddInfo(CMD.ChangePolicyLockStatus, "api/v1/Policies/{0}/LockStatus", "PUT");
            AddInfo(CMD.GetPolicyLockStatus, "api/v1/Policies/{0}/LockStatus", "GET");
            AddInfo(CMD.GetLicensesDetails, "api/v1/Licenses", "GET");
            AddInfo(CMD.GetDisplayStrings, "api/v1/DisplayStrings", "GET");
            AddInfo(CMD.GetProductInfo, "api/v1/ProductInfo", "GET");
            AddInfo(CMD.AllDevicesCount, "api/v1/AllDevicesCount", "GET");

            AddInfo(CMD.GetAppSettings, "api/v1/appSettings", "GET");
            AddInfo(CMD.UpdateAppSettings, "api/v1/appSettings/{0}", "PUT");
        }

        /// <summary>
        /// A new APIInfo is created on each call. Dictionary.Add throws ArgumentException for a CMD
        /// that is already present, so calling AddInfo again for a registered command fails instead
        /// of overwriting. The local variable hides the field, which is why this.info is written
        /// out.
        /// </summary>
        public void AddInfo(CMD enumCMD, string URI, string httpMethod)
        {
            APIInfo info = new APIInfo();
            info.enumCMD = enumCMD;
            info.URI = URI;
            info.httpMethod = httpMethod;

            // this.info is required here because the local info is an APIInfo, not the dictionary.
            this.info.Add (enumCMD, info);
        }

        /// <summary>
        /// The value includes the leading colon and trailing slash, so it fits between a host and a
        /// relative path: "host" + Port + "api/v1/signin" gives "host:7637/api/v1/signin".
        /// </summary>
        public string Port = ":7637/";
        /// <summary>
        /// These strings repeat templates already stored in info but are separate values. Editing
        /// one does not change the other, so both must be kept in step.
        /// </summary>
        public string DeleteGroupURI = "api/v1/Groups/{0}";
        public string UpdateGroupURI = "api/v1/Groups/{0}";
        public string DeletePolicyURI = "api/v1/Policies/{0}";
        public string AddDevicesToGroupURI = "api/v1/Groups/{0}/devices";
        public string RemoveDevicesFromGroupURI = "api/v1/Groups/{0}/devices";
        public string SavePolicyURI = "api/v1/Policies/{0}";
        public string GetPolicyURI = "api/v1/Policies/{0}";
        public string RecommendationsScore = "api/v1/RecommendationsScore/{0}";
        public string GetDeviceCredentials = "api/v1/devices/{0}/Credentials";
        public string SetDeviceCredentials = "api/v1/devices/{0}/Credentials";
        public string CopyAndPasteDeviceCredentials = "api/v1/Devices/{0}/CopyAndPasteCredentials";
        public string UpdateSMTPSettings = "api/v1/SmtpSettings/{0}";
        public string VerifySMTPConfiguredInSystem = "api/v1/SmtpSettings/{0}/Verify";
        public string ChangePolicyLockStatus = "api/v1/Policies/{0}/LockStatus";
        public string GetPolicyLockStatus = "api/v1/Policies/{0}/LockStatus";

        public string GetAssessmentTask = "api/v1/AssessmentJobs/{0}";
        public string UpdateAssessmentTask = "api/v1/AssessmentJobs/{0}";
        public string GetAssessmentAndRemediationTask = "api/v1/AssessmentAndRemediationJobs/{0}";
        public string UpdateAssessmentAndRemediationTask = "api/v1/AssessmentAndRemediationJobs/{0}";
        /// <summary>
        /// The name is singular but holds the same path as CMD.UpdateAppSettings.
        /// </summary>
        public string UpdateAppSetting = "api/v1/appSettings/{0}";
    }

    #region ForceJSONSerializePrivatesResolver class
    /// <summary>
    /// Contract resolver that serializes all public and non-public instance properties and fields.
    /// </summary>
    public class ForceJSONSerializePrivatesResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
    {
        /// <summary>
        /// Reflects instance properties, then instance fields, both public and non-public. Static
        /// members are left out, and so are private members declared only in base classes, because
        /// reflection does not return those from a derived type. A class with property Name and
        /// private field id therefore yields two entries, Name first.
        /// </summary>
        protected override System.Collections.Generic.IList<Newtonsoft.Json.Serialization.JsonProperty> CreateProperties(Type type, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            var props = type.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            var list = new System.Collections.Generic.List<Newtonsoft.Json.Serialization.JsonProperty>();

            foreach (var prop in props)
            {
                list.Add(this.CreateProperty(prop, memberSerialization));
            }

            var fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            foreach (var field in fields)
            {
                list.Add(this.CreateProperty(field, memberSerialization));
            }

            // Forcing Writable and Readable lets getter-only properties and private members be
            // filled on deserialization and read on serialization.
            list.ForEach(p => { p.Writable = true; p.Readable = true; });

            // Keeps the base resolver from handling types marked Serializable by their fields
            // alone. It is assigned again on every call.
            IgnoreSerializableAttribute = true;

            return list;
        }
    }
    #endregion
}
