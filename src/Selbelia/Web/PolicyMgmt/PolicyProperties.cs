/*
 * Describes a policy document whose JSON keys follow the form Json.NET produces when it turns XML
 * into JSON: a leading "@" marks an attribute, "#text" holds an element's text, and "policy:" or
 * "lscommon:" prefixes keep the XML namespaces. Deserialization starts at PolicyConfigItem and
 * goes through the policy to three branches: labels, label groups and feature group usages. Each
 * label holds a LabelValue whose "lscommon:Value" can be a string or a string array, so
 * SupplierDataConverter resolves it at read time into a string or a List<string>.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using Newtonsoft.Json.Linq;

namespace IXVEVO.Selbelia.Web.PolicyMgmt
{
    /// <summary>
    /// The root JSON object has a single "policy:Policy" key, and the whole policy tree hangs off
    /// it.
    /// </summary>
    public class PolicyConfigItem
    {
        [JsonProperty("policy:Policy")]
        public PolicyConfigItem_Policy policy;
    }

    public class PolicyConfigItem_Policy
    {
        /// <summary>
        /// The "@" keys are attributes of the policy element: its namespace declarations, schema
        /// location, type and version.
        /// </summary>
        [JsonProperty("@xmlns:xsi")]
        public string xsi;
        [JsonProperty("@xsi:schemaLocation")]
        public string schemaLocation;
        [JsonProperty("@xmlns:policy")]
        public string nspolicy;
        [JsonProperty("@policy:PolicyType")]
        public string policyType;
        [JsonProperty("@policy:PolicyVersion")]
        public string PolicyVersion;
        [JsonProperty("@xmlns:lscommon")]
        public string nslscommon;
        /// <summary>
        /// Label groups refer to labels by id, and feature group usages refer to label groups by
        /// id, as the types further down show.
        /// </summary>
        [JsonProperty("policy:PolicyLabels")]
        public PolicyConfigItem_PolicyLabels policyLabels;
        [JsonProperty("policy:PolicyLabelGroups")]
        public PolicyConfigItem_PolicyLabelGroups policyLabelGroups;
        [JsonProperty("policy:FeatureGroupUsages")]
        public PolicyConfigItem_FeatureGroupUsages featureGroupUsages;
    }

    public class PolicyConfigItem_PolicyLabels
    {
        [JsonProperty("policy:PolicyLabel")]
        public List<PolicyConfigItem_PolicyLabel> labels;
    }

    public class PolicyConfigItem_PolicyLabel
    {
        [JsonProperty("policy:Name")]
        public string Name;
        [JsonProperty("policy:Id")]
        public string Id;
        [JsonProperty("policy:Include")]
        public string Include;
        [JsonProperty("policy:Valid")]
        public string Valid;
        [JsonProperty("policy:Severity")]
        public string Severity;
        [JsonProperty("policy:Remediation")]
        public string Remediation;
        [JsonProperty("policy:UnsupportedBehavior")]
        public string UnsupportedBehavior;
        /// <summary>
        /// Holds the label's setting, which may be carried by Value, KeyValuePair or RbacRole
        /// depending on the label.
        /// </summary>
        [JsonProperty("lscommon:LabelValue")]
        public LabelValue labelValue;
    }

    public class LabelValue
    {
        [JsonProperty("@lscommon:ValueContents")]
        public string ValueContents;
        [JsonProperty("@lscommon:ValueType")]
        public string ValueType;
        /// <summary>
        /// Declared as object because SupplierDataConverter returns a List&lt;string&gt; for an
        /// array, a string for a string, and null for any other token. Readers must check the
        /// runtime type before using it.
        /// </summary>
        [JsonProperty("lscommon:Value")]
        [JsonConverter(typeof(SupplierDataConverter))]
        public object value;

        [JsonProperty("lscommon:KeyValuePair")]
        public List<IPAddressValue> KeyValuePair;

        [JsonProperty("lscommon:RbacRole")]
        public List<Role> RbacRole;
    }

    public class Role
    {
        [JsonProperty("lscommon:RoleType")]
        public string RoleType;

        [JsonProperty("lscommon:DeviceRole")]
        public string DeviceRole;
        [JsonProperty("lscommon:DeviceRoleName")]
        public string DeviceRoleName;
        [JsonProperty("lscommon:DefaultAccessGranted")]
        public string DefaultAccessGranted;
        [JsonProperty("lscommon:Permissions")]
        public RolePermission rolePermission;
    }

    public class RolePermission
    {
        [JsonProperty("lscommon:RolePermission")]
        public List<PermissionValue> permission;
    }

    public class PermissionValue
    {
        [JsonProperty("lscommon:PermissionValue")]
        public string permissionValue;
        [JsonProperty("lscommon:Selected")]
        public string Selected;
    }

    //this data converter to handle value types which has random type of string,string[] or object.
     class SupplierDataConverter : JsonConverter
    {
        /// <summary>
        /// default data converter property.
        /// </summary>
        /// <param name="objectType">type of the json object</param>
        /// <returns>type</returns>
        public override bool CanConvert(Type objectType)
        {
            // Json.NET does not call CanConvert for a converter set by an attribute, so this check
            // has no effect on LabelValue.value.
            return (objectType == typeof(string) || objectType == typeof(Array));
        }

        /// <summary>
        /// reads json based on the type.
        /// if it is array type then array.
        /// if it is string type then string.
        /// otherwise nothing.
        /// </summary>
        /// <param name="reader">reads json serialized data</param>
        /// <param name="objectType">type of the jsonobject</param>
        /// <param name="existingValue">value</param>
        /// <param name="serializer">json serialzer</param>
        /// <returns>jsonobject.</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // JToken.Load reads the whole token, so the reader moves past the value even when the
            // method returns null and the rest of the object still parses.
            var jsontoken = JToken.Load(reader);
            if (jsontoken.Type == JTokenType.Array)
            {
                // For example, ["a","b"] becomes a List<string> with 2 items.
                return jsontoken.ToObject<List<string>>();
            }
            else if (jsontoken.Type == JTokenType.String)
            {
                // For example, "abc" is returned as the string "abc". Numbers, booleans, nested
                // objects and JSON null all fall through to null.
                return jsontoken.ToObject<String>();
            }
            else
                return null;
        }

        /// <summary>
        /// default serialization
        /// </summary>
        /// <param name="writer">reads serializer</param>
        /// <param name="value">value of json </param>
        /// <param name="serializer">json serializer</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The serializer writes the List<string> as an array and the string as a string, so a
            // value that was read in can be written back in the same shape.
            serializer.Serialize(writer, value);
        }
    }

    public class IPAddressValue
    {
        [JsonProperty("lscommon:Key")]
        public string key;
        [JsonProperty("lscommon:Value")]
        public string Value;
    }

    public class PolicyConfigItem_PolicyLabelGroups
    {
        [JsonProperty("policy:PolicyLabelGroup")]
        public List<PolicyConfigItem_PolicyGroup> groups;
    }

    public class PolicyConfigItem_PolicyGroup
    {
        [JsonProperty("policy:Name")]
        public string Name;
        [JsonProperty("policy:Id")]
        public string Id;
        [JsonProperty("policy:DisplayName")]
        public string DisplayName;
        /// <summary>
        /// Each entry links the group to one label, naming the label in attributes while the
        /// element text goes into the text field.
        /// </summary>
        [JsonProperty("policy:PolicyLabelId")]
        public List<PolicyLabelId> labelId;
    }

    public class PolicyLabelId
    {
        [JsonProperty("@policy:PolicyLabelName")]
        public string PolicyLabelName;
        [JsonProperty("@policy:ControllingLabel")]
        public string ControllingLabel;
        [JsonProperty("#text")]
        public string text;
    }

    public class PolicyConfigItem_FeatureGroupUsages
    {
        [JsonProperty("policy:FeatureGroupUsage")]
        public List<PolicyConfigItem_FeatureGroupUsage> groupusages;
    }

    public class PolicyConfigItem_FeatureGroupUsage
    {
        [JsonProperty("policy:Name")]
        public string Name;
        [JsonProperty("policy:Id")]
        public string Id;
        [JsonProperty("policy:Include")]
        public string Include;
        [JsonProperty("policy:Valid")]
        public string Valid;
        /// <summary>
        /// Holds a single object, so each feature group usage points to exactly one label group.
        /// </summary>
        [JsonProperty("policy:PolicyLabelGroupId")]
        public PolicyLabelGroupId policyLabelGroupId;
    }

    public class PolicyLabelGroupId
    {
        [JsonProperty("@policy:PolicyLabelGroupName")]
        public string PolicyLabelGroupName;
        [JsonProperty("#text")]
        public string text;
    }
}
