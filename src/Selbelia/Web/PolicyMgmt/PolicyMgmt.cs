/*
 * SNMP access modes and SNMPv3 algorithm choices. Each defaults to its first member.
 */
namespace IXVEVO.Selbelia.Web.PolicyMgmt
{
    public enum SNMPV1Access
    {
        read,
        readwrite,
        disable
    }

    public enum SNMPV3EcryAlgorithm
    {
        best,
        md5des,
        sha1aes
    }
}
