/*
 * Defines the status, filter, scheduling and reason codes shared by device, policy, job and report
 * data. Each enum is numbered by position from 0. Most start with None so that an unset value
 * means "nothing set". Enums whose first member is a real choice default to that choice instead.
 */
namespace IXVEVO.SCCM.DalvoTec.ENUM
{
    /// <summary>
    /// Pass is 1 here but 2 in SeverityType, which adds NoMatch. Converting between the two by
    /// number therefore shifts each level: AssessmentStatus.Low (3) cast to SeverityType is Pass
    /// (2)... wait, 3 is low in SeverityType, while Pass 1 becomes NoMatch.
    /// </summary>
    public enum AssessmentStatus
    {
        None,
        Pass,
        NotAssessed,
        Low,
        Medium,
        High
    }

    /// <summary>
    /// The first three members line up numerically with DeviceStatus (None 0, NoInformation 1,
    /// Success 2). After that they differ: 3 is NotReachable here but Warning there.
    /// </summary>
    public enum ConnectivityStatus
    {
        None,
        NoInformation,
        Success,
        NotReachable,
        UnknownError
    }

    /// <summary>
    /// NotTried is 3, which is distinct from None (0). An unset field and a credential that was
    /// never tried therefore read differently.
    /// </summary>
    public enum CredentialStatus
    {
        None,
        Success,
        Failed,
        NotTried
    }

    public enum DeviceProperty
    {
        None,
        NewDevice,
        IPAddress,
        IPRange,
        DeviceModel,
        DeviceStatus
    }

    /// <summary>
    /// Warning takes 3, so Error is 4. In DeviceStatusExtended, Error is 3, so a numeric cast
    /// between the two turns Warning into Error.
    /// </summary>
    public enum DeviceStatus
    {
        None,
        NoInformation,
        Success,
        Warning,
        Error
    }

    /// <summary>
    /// Extends DeviceStatus with specific error causes from 4 onward. Code that tests for any
    /// failure has to cover Error and every Error-prefixed member, not just Error.
    /// </summary>
    public enum DeviceStatusExtended
    {
        None,
        NoInformation,
        Success,
        Error,
        ErrorNetworkConnection,
        ErrorCredentialsFailedSNMP,
        ErrorNotSupported,
        ErrorEWS,
        ErrorCredentialsFailedAdmin,
        ErrorNotAuthorized,
        ErrorLicenseRequired,
        ErrorHostResolution,
        ErrorIdentityCertNotValid
    }

    /// <summary>
    /// This enum and the four IsSupported enums below share the same layout, None 0 through Unknown
    /// 3. A numeric cast between any of them maps each member to the one of the same name.
    /// </summary>
    public enum DeviceSupportedStatus
    {
        None,
        Success,
        Failed,
        Unknown
    }

    /// <summary>
    /// There is no None member, so an unset DiscoveryType is Automatic.
    /// </summary>
    public enum DiscoveryType
    {
        Automatic,
        Immediate,
        Range
    }

    /// <summary>
    /// Each match has a negated partner: Contains/NotContains, EndsWith/NotEndsWith, Equal/NotEqual
    /// and StartsWith/NotStartsWith. FilterOperator then joins several such conditions with AND or
    /// OR.
    /// </summary>
    public enum FilterFunction
    {
        None,
        Contains,
        NotContains,
        EndsWith,
        NotEndsWith,
        Equal,
        NotEqual,
        StartsWith,
        NotStartsWith
    }

    public enum FilterOperator
    {
        None,
        AND,
        OR
    }

    public enum FirmwareIsSupported
    {
        None,
        Success,
        Failed,
        Unknown
    }

    /// <summary>
    /// The two Root kinds are separate from Custom (3), so checks for top-level groups have to test
    /// both RootCustom and RootAllDevices.
    /// </summary>
    public enum GroupType
    {
        None,
        RootCustom,
        RootAllDevices,
        Custom
    }

    public enum ModelIsSupported
    {
        None,
        Success,
        Failed,
        Unknown
    }

    public enum NetworkFirmwareIsSupported
    {
        None,
        Success,
        Failed,
        Unknown
    }

    public enum NetworkModelIsSupported
    {
        None,
        Success,
        Failed,
        Unknown
    }

    public enum PolicyState
    {
        None,
        New,
        Valid,
        Invalid
    }

    /// <summary>
    /// There is no None member, so an unset PolicyType is BlankPolicy (0).
    /// </summary>
    public enum PolicyType
    {
        BlankPolicy,
        HPSecurityManagerBasePolicy,
        HPSecurityManagerLimitedPolicy
    }

    /// <summary>
    /// Reason codes are numbered by position, and None is 0. Inserting a code anywhere renumbers
    /// every later one. This matters wherever these codes are stored or exchanged as numbers.
    /// </summary>
    public enum Reason
    {
        None,
        UnsupportedItem,
        MismatchedResult,
        Error,
        ValueMismatch,
        PasswordMismatch,
        PasswordNotSet,
        PasswordisAlreadySetOntheDevice,
        PasswordCannotDetermine,
        CredentialsMismatch,
        CredentialsNotSet,
        CredentialsCannotDetermine,
        HttpAuthorizationFailed,
        SnmpAuthorizationFailed,
        DsmpAuthorizationFailed,
        DsmpNetworkTimeout,
        InvalidInput,
        UnderDSSManagement,
        NotImplemented,
        NetworkTimeout,
        SetVerifyFailed,
        FileSystemAccessAuthorizationFailed,
        FileSystemAccessPasswordChangeFailed,
        ConversionError,
        OperationError,
        DeviceCurrentConfigDoesNotSupportItem,
        AclDuplicateServerAddress,
        SnmpReadOnlyMode,
        PjlAuthorizationFailed,
        NetworkConnectionRefused,
        DeviceError,
        DeviceMd5PolcySha,
        DeviceFips140PolicyMd5,
        DeviceMd5PolicyShaNoMatch,
        DeviceFips140PolicyMd5NoMatch,
        CredentialsMismatchDowngradeToMd5,
        CredentialsNotSetDowngradeToMd5,
        DeviceMd5PolicyShaNotSet,
        DeviceFips140PolicyMd5NotSet,
        UnexpectedTypeOrValue,
        OperationNotSupported,
        DeviceCommunicationError,
        DeviceDoesNotSupportValue,
        UnsupportedCertTemplate,
        CertEnrollDenied,
        CertTemplateDenied,
        CertBadRequestSubject,
        CertKeyLength,
        CertSubmissionFailure,
        CertificateAuthorityName,
        CertServerUnavailable,
        CertInstallDenied,
        CertPendingRequestId,
        CertHashAlgorithmName,
        CertInvalidDeviceCsr,
        CaManagerRequestId,
        CertUnknown,
        FailedToObtainCertReqFromDevice,
        CertRequestDenied,
        CertRequestDidNotComplete,
        CertPending,
        CertExpired,
        CertCtlNotSignatureValid,
        CertCtlNotTimeValid,
        CertCtlNotValidForUsage,
        CertCyclic,
        CertHasExcludedNameConstraint,
        CertHasNotDefinedNameConstraint,
        CertHasNotPermittedNameConstraint,
        CertHasNotSupportedNameConstraint,
        CertInvalidBasicConstraints,
        CertInvalidExtension,
        CertInvalidNameConstraints,
        CertInvalidPolicyConstraints,
        CertNoIssuanceChainPolicy,
        CertNotSignatureValid,
        CertNotTimeNested,
        CertNotTimeValid,
        CertNotValidForUsage,
        CertOfflineRevocation,
        CertPartialChain,
        CertRevocationStatusUnknown,
        CertRevoked,
        CertUntrustedRoot,
        CertNoHostName,
        CertInstalled,
        CsrEmpty,
        DeviceFirmwareIndexFileNotReachable,
        DeviceFirmwareNotPresentInIndexFile,
        ValueMismatchFirmwareUpgradeNeeded,
        SnmpV3NonFipsAlgorithm,
        KerberosNonFipsAlgorithm,
        NonFipsIDCert,
        NonFipsCACert,
        TLSProtocolsDisabled,
        NonFipsEncryptStrength,
        InvalidPasswordLength,
        ValueIsGreaterthanLockoutTime,
        ItemNotSupportedByCurrentDeviceConfiguration,
        SymantecCertEnrollFailCsr,
        SymantecOrgNotFound,
        SymantecOrgUnitNotFound,
        SymantecStateNotFound,
        SymantecCityNotFound,
        SymantecCountryNotFound,
        SymantecSanNotFound,
        SymantecPolicyNotFound,
        SymantecWebServiceConnectionFailure,
        SymantecWebServiceConnectionInitFailure,
        SymantecParametersNull,
        SymantecSanNotSupportedCsr,
        SymantecCertificateRequestTimedOut,
        SymantecPolicyRequestTimedOut,
        Snmpv3PassphraseshoulddifferfromSnmpV3Username,
        PasswordinPolicyisnotCompliantwithPasswordPolicyonthedevice,
        DeviceDoesNotSupportRemediationOnItem,
        DeviceCurrentConfigDoesNotSupportValue,
        PjlDeviceAccessCommandsDisabled,
        WrongDeviceSnmpV3CredentialsinSELBELIA,
        SnmpV1V2Disabled,
        OpenTrustCertEnrollFailCsr,
        OpenTrustWebServiceConnectionFailure,
        OpenTrustWebServiceConnectionInitFailure,
        OpenTrustParametersNull
    }

    public enum RecommendationState
    {
        None,
        Pending,
        Cancelled,
        Completed,
        Passed,
        Suggested,
        SuggestedAutomatically,
        SugggestedNoRemediationAllowed,
        SuggestedCannotFix
    }

    /// <summary>
    /// The lowercase names carry through ToString and name-based parsing exactly as spelled. With
    /// no None member, the default is automatic.
    /// </summary>
    public enum RemediationType
    {
        automatic,
        reportonly
    }

    /// <summary>
    /// None (0) and Zero (1) are different values, so a check for "no repeat" must decide which of
    /// the two it means.
    /// </summary>
    public enum RepeatCycle
    {
        None,
        Zero,
        Hourly,
        FourHours,
        EightHours,
        Daily,
        Weekly,
        Monthly,
        RepeatASAP
    }

    /// <summary>
    /// Assessed is 0 here but 1 in the Selbelia ReportsMgmt ReportType, which puts Executive first.
    /// Numbers from one enum cannot be read as the other.
    /// </summary>
    public enum ReportType
    {
        Assessed,
        Unassessed,
        Remediated,
        Recommendations
    }

    /// <summary>
    /// The lowercase low, medium and high keep that spelling in ToString output and name parsing.
    /// Pass is 2 here because NoMatch sits at 1.
    /// </summary>
    public enum SeverityType
    {
        None,
        NoMatch,
        Pass,
        low,
        medium,
        high
    }

    public enum TaskFrequency
    {
        Once,
        Daily,
        Weekly,
        Monthly
    }

    /// <summary>
    /// TaskTypes.AssessOnly is 0, while Types.AssessOnly is 1 because Types starts with None. The
    /// two cannot be cast into each other by number.
    /// </summary>
    public enum TaskTypes
    {
        AssessOnly,
        AssessAndRemediate
    }

    public enum Types
    {
        None,
        AssessOnly,
        AssessOnlyTest,
        AssessAndRemediate,
        AssessAndRemediateTest,
        AssessAndRemediateHdap,
        Discovery,
        DiscoveryHdap,
        Remediate,
        RemediateHdap,
        RemediateTest,
        RemoveOldPolicyData,
        Certificate,
        CertificateHdap,
        DeviceCsr,
        DeviceCsrHdap,
        Verify
    }

    /// <summary>
    /// The lowercase names keep that spelling as text. The default is ignore.
    /// </summary>
    public enum UnsupportedBehaviorType
    {
        ignore,
        fail
    }
}
