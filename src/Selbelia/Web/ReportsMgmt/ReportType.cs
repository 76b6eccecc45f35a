/*
 * Executive is 0 here, so Assessed is 1, whereas Assessed is 0 in the DalvoTec ReportType.
 */
namespace IXVEVO.Selbelia.Web.ReportsMgmt
{
    public enum ReportType
    {
        Executive,
        Assessed,
        Unassessed,
        Remediated,
        Recommendations
    }
}
