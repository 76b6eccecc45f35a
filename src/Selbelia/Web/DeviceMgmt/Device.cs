using System;
using System.Collections.Generic;
using IXVEVO.Selbelia.Web.GroupMgmt;

namespace IXVEVO.Selbelia.Web.DeviceMgmt
{
    /// <summary>
    /// Model class to represent the device details OR Model class to represent the discovered device information.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Device unique identifier
        /// </summary>
        public string id;
        /// <summary>
        /// Device ipAddress
        /// </summary>
        public string ipAddress;
        /// <summary>
        /// Device host name
        /// </summary>
        public string hostName;

        /// <summary>
        /// Device mac address
        /// </summary>
        public string macAddress;

        /// <summary>
        /// Device name
        /// </summary>
        public string name;

        /// <summary>
        /// Device model description
        /// </summary>
        public string model;
        /// <summary>
        /// Network model description
        /// </summary>
        public string networkModel;
        /// <summary>
        /// Device serial number
        /// </summary>
        public string serialNumber;

        /// <summary>
        /// Device firmware version
        /// </summary>
        public string deviceFirmwareVersion;

        /// <summary>
        /// Device network firmware version
        /// </summary>
        public string networkFirmwareVersion;

        /// <summary>
        /// Whether device is Instant On auto discovered
        /// </summary>
        public Boolean isInstantOnAutoDiscovered;
        /// <summary>
        /// Discovery date
        /// </summary>
        public string discoveryDate;
        /// <summary>
        /// Whether device is authorized
        /// </summary>
        public Boolean isAuthorized;

        /// <summary>
        /// Whether device is licensed
        /// </summary>
        public Boolean isLicensed;

        /// <summary>
        /// Device status
        /// </summary>
        public string deviceStatus;

        /// <summary>
        /// Device more detail status
        /// </summary>
        public string deviceStatusExtended;

        /// <summary>
        /// Device supported status
        /// </summary>
        public string deviceSupportedStatus;
        /// <summary>
        /// Device has credential or not
        /// </summary>
        public Boolean hasCredentials;
        /// <summary>
        /// Credential status
        /// </summary>
        public string credentialStatus;

        /// <summary>
        /// Device assessment status
        /// </summary>
        public string assessmentStatus;
        /// <summary>
        /// last assessed date
        /// </summary>
        public string lastAssessedDate;
        /// <summary>
        /// last assessed policy name
        /// </summary>
        public string lastAssessedPolicyName;
        /// <summary>
        /// Number of recommendations
        /// </summary>
        public int numberOfRecommendations;
        /// <summary>
        /// Whether device has set ssl certificate validation
        /// </summary>
        public Boolean enforceSslCertifcateValidation;

        /// <summary>
        /// Group in which device exist
        /// </summary>
        public List<Group> groups;

        /// <summary>
        /// Device hostname
        /// </summary>
        public string deviceHostName;
    }

    /// <summary>
    /// Model class to query devices with filter.
    /// </summary>
    public class DeviceListFilter
    {
        /// <summary>
        /// group id
        /// </summary>
        public string groupId;

        /// <summary>
        /// include groups 
        /// </summary>
        public Boolean includeGroups;
    }

    /// <summary>
    /// Model class to verify devices.
    /// </summary>
    public class VerifyDevices
    {

        /// <summary>
        /// name
        /// </summary>
        public string Name;

        /// <summary>
        /// DeviceIds list
        /// </summary>
        public List<string> DeviceIDs;
    }

    /// <summary>
    /// Model class to represent the device count.
    /// </summary>
    public class Devices
    {
        /// <summary>
        /// count property
        /// </summary>
        public int count;
    }
}
