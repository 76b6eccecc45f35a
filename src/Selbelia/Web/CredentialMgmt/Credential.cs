using System.Collections.Generic;
using Newtonsoft.Json;

namespace IXVEVO.Selbelia.Web.CredentialMgmt
{
    /// <summary>
    /// Model class for Create device credentials.
    /// </summary>
    public class Credential
    {
        /// <summary>
        /// credential Id
        /// </summary>
        public string id;
        /// <summary>
        /// snmpV1ReadCommunityDevicecredential
        /// </summary>
        public SnmpV1ReadCommunityDevicecredential snmpV1ReadCommunityDevicecredential;
        /// <summary>
        /// snmpV1ReadWriteCommunityDeviceCredential
        /// </summary>
        public SnmpV1ReadWriteCommunityDeviceCredential snmpV1ReadWriteCommunityDeviceCredential;
        /// <summary>
        /// ewscredential
        /// </summary>
        public Ewscredential ewscredential;
        /// <summary>
        /// FileSystemCredential
        /// </summary>
        public FileSystemCredential fileSystemCredential;
        /// <summary>
        /// bootLoadercredential
        /// </summary>
        public BootLoadercredential bootLoadercredential;
        /// <summary>
        /// pjlcredential
        /// </summary>
        public Pjlcredential pjlcredential;
        /// <summary>
        /// snmpV3Devicecredential
        /// </summary>
        public SnmpV3Devicecredential snmpV3Devicecredential;
    }

    /// <summary>
    /// Model class for Create device credentials.
    /// </summary>
    public class DeviceCredential
    {
        /// <summary>
        /// DeviceIds
        /// </summary>
        public List<string> DeviceIds;
        /// <summary>
        /// credential
        /// </summary>
        public Credential credential;
    }

    /// <summary>
    /// SnmpV1ReadCommunityDevicecredential
    /// </summary>
    public class SnmpV1ReadCommunityDevicecredential
    {
        /// <summary>
        /// readCommunityName
        /// </summary>
        public string readCommunityName;
        /// <summary>
        /// isSnmpV1GetCommunityNameSet
        /// </summary>
        public bool isSnmpV1GetCommunityNameSet;
        /// <summary>
        /// isSnmpV1GetCommunityNameUpdated
        /// </summary>
        public bool isSnmpV1GetCommunityNameUpdated;
        /// <summary>
        /// status
        /// </summary>
        public string status;
    }
    /// <summary>
    /// SnmpV1ReadWriteCommunityDeviceCredential
    /// </summary>
    public class SnmpV1ReadWriteCommunityDeviceCredential
    {
        /// <summary>
        /// readWriteCommunityName
        /// </summary>
        public string readWriteCommunityName;
        /// <summary>
        /// isSnmpV1SetCommunityNameSet
        /// </summary>
        public bool isSnmpV1SetCommunityNameSet;
        /// <summary>
        /// isSnmpV1SetCommunityNameSetUpdated
        /// </summary>
        public bool isSnmpV1SetCommunityNameSetUpdated;
        /// <summary>
        /// status
        /// </summary>
        public string status;
    }
    /// <summary>
    /// Ewscredential
    /// </summary>
    public class Ewscredential
    {
        /// <summary>
        /// password
        /// </summary>
        public string password;
        /// <summary>
        /// isPasswordSet
        /// </summary>
        public bool isPasswordSet;
        /// <summary>
        /// isPasswordUpdated
        /// </summary>
        public bool isPasswordUpdated;
        /// <summary>
        /// status
        /// </summary>
        public string status;
    }
    /// <summary>
    /// FileSystemCredential
    /// </summary>
    public class FileSystemCredential
    {
        /// <summary>
        /// password
        /// </summary>
        public string password;
        /// <summary>
        /// isPasswordSet
        /// </summary>
        public bool isPasswordSet;
        /// <summary>
        /// isPasswordUpdated
        /// </summary>
        public bool isPasswordUpdated;
        /// <summary>
        /// status
        /// </summary>
        public string status;
    }
    /// <summary>
    /// BootLoadercredential
    /// </summary>
    public class BootLoadercredential
    {
        /// <summary>
        /// password
        /// </summary>
        public string password;
        /// <summary>
        /// isPasswordSet
        /// </summary>
        public bool isPasswordSet;
        /// <summary>
        /// isPasswordUpdated
        /// </summary>
        public bool isPasswordUpdated;
        /// <summary>
        /// status
        /// </summary>
        public string status;
    }
    /// <summary>
    /// Pjlcredential
    /// </summary>
    public class Pjlcredential
    {
        /// <summary>
        /// password
        /// </summary>
        public string password;
        /// <summary>
        /// isPasswordSet
        /// </summary>
        public bool isPasswordSet;
        /// <summary>
        /// isPasswordUpdated
        /// </summary>
        public bool isPasswordUpdated;
        /// <summary>
        /// status
        /// </summary>
        public string status;
    }

    /// <summary>
    /// SnmpV3Devicecredential
    /// </summary>
    public class SnmpV3Devicecredential
    {
        /// <summary>
        /// userName
        /// </summary>
        public string userName;
        /// <summary>
        /// isSnmpV3UserNameSet
        /// </summary>
        public bool isSnmpV3UserNameSet;
        /// <summary>
        /// isSnmpV3UserNameUpdated
        /// </summary>
        public bool isSnmpV3UserNameUpdated;
        /// <summary>
        /// authenticationPassword
        /// </summary>
        public string authenticationPassword;
        /// <summary>
        /// isSnmpV3AuthenticationPasswordSet
        /// </summary>
        public bool isSnmpV3AuthenticationPasswordSet;
        /// <summary>
        /// isSnmpV3AuthenticationPasswordUpdated
        /// </summary>
        public bool isSnmpV3AuthenticationPasswordUpdated;
        /// <summary>
        /// authenticationProtocolType
        /// </summary>
        public string authenticationProtocolType;
        /// <summary>
        /// isSnmpV3AuthenticationProtocolSet
        /// </summary>
        public bool isSnmpV3AuthenticationProtocolSet;
        /// <summary>
        /// isSnmpV3AuthenticationProtocolUpdated
        /// </summary>
        public bool isSnmpV3AuthenticationProtocolUpdated;
        /// <summary>
        /// privacyPassword
        /// </summary>
        public string privacyPassword;
        /// <summary>
        /// isSnmpV3PrivacyPasswordSet
        /// </summary>
        public bool isSnmpV3PrivacyPasswordSet;
        /// <summary>
        /// isSnmpV3PrivacyPasswordUpdated
        /// </summary>
        public bool isSnmpV3PrivacyPasswordUpdated;
        /// <summary>
        /// privacyProtocolType
        /// </summary>
        public string privacyProtocolType;
        /// <summary>
        /// isSnmpV3PrivacyProtocolSet
        /// </summary>
        public bool isSnmpV3PrivacyProtocolSet;
        /// <summary>
        /// isSnmpV3PrivacyProtocolUpdated
        /// </summary>
        public bool isSnmpV3PrivacyProtocolUpdated;
        /// <summary>
        /// status
        /// </summary>
        public string status;
    }
}
