using System.Collections.Generic;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System;

namespace IXVEVO.Selbelia.Web.ReportsMgmt
{
    /// <summary>
    /// Model for DeviceSummaryReport.
    /// </summary>
    public class DeviceSummaryReport
    {

        /// <summary>
        /// Decides the type of the report to be generated.reportType.
        /// </summary>

        [JsonConverter(typeof(StringEnumConverter))] 
        public ReportType reportType;
        /// <summary>
        /// The groupId of the group for which the DeviceSummaryReport is to be generated.DeviceSummaryReport.groupId
        /// </summary>
        public string groupId;
    }

    /// <summary>
    /// Model for ExecutiveSummaryReport.
    /// </summary>
    public class ExecutiveSummaryReport
    {
        /// <summary>
        /// The groupId of the group for which the ExecutiveSummaryReport is to be generated.
        /// </summary>
        public string groupId;
    }

    /// <summary>
    /// Model class to represent the result of getting DeviceSummaryReport.
    /// </summary>
    public class DeviceSummaryReportsResult
    {

        /// <summary>
        /// Defines the report type
        /// </summary>
        public string reportType;
        /// <summary>
        /// Derives the report DateTime.
        /// </summary>
        public string reportDateTime;

        /// <summary>
        /// List of devices
        /// </summary>
        public List<Device> devices;

    }
    /// <summary>
    /// Device details
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Device unique identifier
        /// </summary>
        public string id;
        /// <summary>
        /// Device Name
        /// </summary>
        public string name;
        /// <summary>
        /// Device host name
        /// </summary>
        public string hostName;

        /// <summary>
        /// Device Model description
        /// </summary>
        public string model;
        /// <summary>
        /// Device IP address
        /// </summary>
        public string ipAddress;
        /// <summary>
        /// Whether the device has credential set or not
        /// </summary>
        public bool hasCredentials;

        /// <summary>
        /// Credentials status
        /// </summary>
        public string credentialStatus;

        /// <summary>
        /// Device supported status
        /// </summary>
        public string deviceSupportedStatus;

        /// <summary>
        /// Whether Device is licensed
        /// </summary>
        public bool isLicensed;

        /// <summary>
        /// Whether device is authorized
        /// </summary>
        public bool isAuthorized;
        /// <summary>
        /// Device connectivity status
        /// </summary>
        public string connectivityStatus;

        /// <summary>
        /// Whether model is supported
        /// </summary>
        public string modelIsSupported;
        /// <summary>
        /// Network model supported
        /// </summary>
        public string networkModelIsSupported;
        /// <summary>
        /// Firmware suppoted status
        /// </summary>
        public string firmwareIsSupported;
        /// <summary>
        /// Network firmware suppoted status
        /// </summary>
        public string networkFirmwareIsSupported;
        /// <summary>
        /// Device status
        /// </summary>
        public string deviceStatus;

        /// <summary>
        /// Device more status details
        /// </summary>
        public string deviceStatusExtended;
        /// <summary>
        /// last assessed time
        /// </summary>
        public string lastAssessed;
        /// <summary>
        /// assessment status
        /// </summary>
        public string assessmentStatus;
        /// <summary>
        /// Number of recommendations found
        /// </summary>
        public int numberRecommendations;
        /// <summary>
        /// Device details last modified
        /// </summary>
        public string lastChangedDate;
    }

    /// <summary>
    /// Model for DeviceDetailsReport.
    /// </summary>
    public class DeviceDetailsReport
    {
        /// <summary>
        /// The id of the device for which the DeviceDetailsReport is to be generated.
        /// </summary>
        public string deviceId;
        /// <summary>
        /// Decides the type of the report to be generated.reportType.
        /// </summary>
        public string reportType;
        /// <summary>
        /// start date of report
        /// </summary>
        public string fromDate;
        /// <summary>
        /// end date of report
        /// </summary>
        public string toDate;
    }

    /// <summary>
    /// Model class to represent the result of getting DeviceDetailsReport.
    /// </summary>
    public class DeviceDetailsReportsResult
    {
        /// <summary>
        /// Report type
        /// </summary>
        public string reportType;

        /// <summary>
        /// Report DateTime
        /// </summary>
        public string reportDateTime;

        /// <summary>
        /// Start Date of report
        /// </summary>
        public string fromDate;
        /// <summary>
        /// End Date of report
        /// </summary>
        public string toDate;
        /// <summary>
        /// Policy details report
        /// </summary>
        public PolicyReportResult policyDetailsReport;
    }

    /// <summary>
    /// Model class to represent the result of getting PolicyDetailsReport.
    /// </summary>
    public class PolicyReportResult
    {

        /// <summary>
        /// Device unique identifier
        /// </summary>
        public string id;
        /// <summary>
        /// Device Name
        /// </summary>
        public string name;
        /// <summary>
        /// Device host name
        /// </summary>
        public string hostName;

        /// <summary>
        /// Device Model description
        /// </summary>
        public string model;
        /// <summary>
        /// Device IP address
        /// </summary>
        public string ipAddress;
        /// <summary>
        /// Whether the device has credential set or not
        /// </summary>
        public bool hasCredentials;

        /// <summary>
        /// Credentials status
        /// </summary>
        public string credentialStatus;

        /// <summary>
        /// Device supported status
        /// </summary>
        public string deviceSupportedStatus;

        /// <summary>
        /// Whether Device is licensed
        /// </summary>
        public bool isLicensed;

        /// <summary>
        /// Whether device is authorized
        /// </summary>
        public bool isAuthorized;
        /// <summary>
        /// Device connectivity status
        /// </summary>
        public string connectivityStatus;

        /// <summary>
        /// Whether model is supported
        /// </summary>
        public string modelIsSupported;
        /// <summary>
        /// Network model supported
        /// </summary>
        public string networkModelIsSupported;
        /// <summary>
        /// Firmware suppoted status
        /// </summary>
        public string firmwareIsSupported;
        /// <summary>
        /// Network firmware suppoted status
        /// </summary>
        public string networkFirmwareIsSupported;
        /// <summary>
        /// Device status
        /// </summary>
        public string deviceStatus;

        /// <summary>
        /// Device more status details
        /// </summary>
        public string deviceStatusExtended;
        /// <summary>
        /// last assessed time
        /// </summary>
        public string lastAssessed;
        /// <summary>
        /// assessment status
        /// </summary>
        public string assessmentStatus;
        /// <summary>
        /// Number of recommendations found
        /// </summary>
        public int numberRecommendations;
        /// <summary>
        /// Device details last modified
        /// </summary>
        public string lastChangedDate;

        /// <summary>
        /// Policy assessment list
        /// </summary>
        public List<PolicyAssessed> policyAssessed;
    }

    /// <summary>
    /// Model class to represent the PolicyAssessment.
    /// </summary>
    public class PolicyAssessed
    {
        /// <summary>
        /// Policy Name
        /// </summary>
        public string policyName;
        /// <summary>
        /// PolicyItemAsssessed
        /// </summary>
        public List<PolicyItemAssessed> policyItemAssessed;
    }

    /// <summary>
    /// Model for PolicyItemAssessed
    /// </summary>
    public class PolicyItemAssessed
    {
        /// <summary>
        /// Policy item
        /// </summary>
        public string policyItem;
        /// <summary>
        /// Date executed
        /// </summary>
        public string dateExecuted;
        /// <summary>
        /// Whether can be remediate
        /// </summary>
        public Boolean canRemediate;
        /// <summary>
        /// Category
        /// </summary>
        public string category;
        /// <summary>
        /// Recommendation state
        /// </summary>
        public string recommendationState;
        /// <summary>
        /// Severity type
        /// </summary>
        public string severityType;
        /// <summary>
        /// Reason details
        /// </summary>
        public List<ReasonDetails> reason;

    }

    /// <summary>
    /// Model class to represent the ReasonDetails.
    /// </summary>
    public class ReasonDetails
    {
        /// <summary>
        /// Policy Item
        /// </summary>
        public string policyItem;

        /// <summary>
        /// Reason
        /// </summary>
        public string reason;
        /// <summary>
        /// ReasonValue
        /// </summary>
        public List<ItemValues> values;
        /// <summary>
        /// Whether can be remediated
        /// </summary>
        public string canRemediate;
        /// <summary>
        /// Date executed
        /// </summary>
        public string dateExecuted;
    }

    /// <summary>
    /// Holds one reported value for a reason, as deserialized from the server's values list.
    /// </summary>
    public class ItemValues
    {
        /// <summary>
        /// Declared as Object because the JSON value can be a string, number, array or object; with
        /// Newtonsoft.Json a non-primitive value arrives as a JToken, so callers must check the
        /// runtime type before casting.
        /// </summary>
        public Object reasonValue;
    }

    /// <summary>
    /// Model for PolicyItemsAssessedFilter.
    /// </summary>
    public class PolicyItemsAssessedFilter
    {
        /// <summary>
        /// The id of the group for which the DeviceSummaryReport is to be generated.
        /// </summary>
        public string groupId;
    }

    /// <summary>
    /// Model class to represent the assessed and non assessed PolicyItems.
    /// </summary>
    public class PolicyItems
    {
        /// <summary>
        /// PolicyItem Name
        /// </summary>
        public string name;
        /// <summary>
        /// Feature Category
        /// </summary>
        public string featureCategory;
        /// <summary>
        /// Defines the severity details.
        /// </summary>
        public List<SeverityDetails> severityDetails;
    }

    /// <summary>
    /// Model class to represent the severity details.
    /// </summary>
    public class SeverityDetails
    {
    /// <summary>
    /// Severity
    /// </summary>
        public string severity;
        /// <summary>
        /// Count
        /// </summary>
        public int count;
    }

    /// <summary>
    /// Model class to represent the Recommendation score that helps gauge the performance of the assessment for a specified group.
    /// </summary>
    public class RecommendationsScore
    {

        /// <summary>
        /// Number of recommendations of high severity that HPE Web Jetadmin could not remediate.
        /// </summary>
        public int numRecsHighSeverityNoPass;
        /// <summary>
        /// umber of recommendations of medium severity that HPE Web Jetadmin could not remediate.
        /// </summary>
        public int numRecsMediumSeverityNoPass;
        /// <summary>
        /// Number of recommendations of low severity that HPE Web Jetadmin could not remediate.
        /// </summary>
        public int numRecsLowSeverityNoPass;
        /// <summary>
        /// Number of recommendations that HPE Web Jetadmin remediated successfully.
        /// </summary>
        public int numRecsPass;
        /// <summary>
        /// Number of recommendations of high severity remediated successfully by HPE Web Jetadmin.
        /// </summary>
        public int numPLsHighSeverityWithPass;
        /// <summary>
        /// Number of recommendations of medium severity remediated successfully by HPE Web Jetadmin.
        /// </summary>
        public int numPLsMediumSeverityWithPass;
        /// <summary>
        /// Number of recommendations of low severity remediated successfully by HPE Web Jetadmin.
        /// </summary>
        public int numPLsLowSeverityWithPass;
    }
}
