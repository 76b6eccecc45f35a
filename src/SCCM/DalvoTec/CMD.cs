/*
 * Names each web-service operation. HPSMAPI uses these values as keys for its table of paths and
 * HTTP verbs, and its constructor registers every member except AnyCommand.
 */
namespace IXVEVO.SCCM.DalvoTec
{
    /// <summary>
    /// Members are numbered by position from 0, so inserting a member shifts the number of every
    /// later member.
    /// </summary>
    public enum CMD
    {
        /// <summary>
        /// AnyCommand is 0, the value an unset CMD field holds, such as APIInfo.enumCMD before
        /// AddInfo assigns it. It has no entry in HPSMAPI.info, so reading it with the dictionary
        /// indexer throws KeyNotFoundException.
        /// </summary>
        AnyCommand,
        SignIn,
        SignOut,
        DiscoveryJobs,
        GetAllDeviceList,
        DeleteDevices,
        VerifyJobs,
        GetAllPolicies,
        CreatePolicy,
        SavePolicy,
        GetPolicy,
        DeletePolicy,
        GetGroups,
        CreateGroup,
        DeleteGroup,
        UpdateGroup,
        AddDevicesToGroup,
        RemoveDevicesFromGroup,
        CreateAssessmentTask,
        DeleteJobs,
        GetJobs,
        RetrieveSummaryReports,
        RetrieveDetailedReports,
        PolicyItemsAssessedReports,
        RecommendationsScore,
        DeviceAccessedSummaryReports,
        ExportSummaryReportsAsPdf,
        SetGlobalCredentials,
        GetGlobalCredentials,
        SetMultiDeviceCredentials,
        GetDeviceCredentials,
        SetDeviceCredentials,
        CopyAndPasteDeviceCredentials,
        GetSMTPSettings,
        UpdateSMTPSettings,
        VerifySMTPConfiguredInSystem,
        VerifySMTPBeforeConfiguration,
        EnableTLSEnforcement,
        DisableTLSEnforcement,
        ChangePolicyLockStatus,
        GetPolicyLockStatus,
        GetAssessmentTask,
        UpdateAssessmentTask,
        CreateAssessmentAndRemediationTask,
        GetAssessmentAndRemediationTask,
        UpdateAssessmentAndRemediationTask,
        GetLicensesDetails,
        GetDisplayStrings,
        GetProductInfo,
        AllDevicesCount,
        ExportExecutiveSummaryReportsAsPdf,
        GetAppSettings,
        UpdateAppSettings
    }
}
