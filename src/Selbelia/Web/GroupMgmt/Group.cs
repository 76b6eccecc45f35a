using System;
using System.Collections.Generic;

namespace IXVEVO.Selbelia.Web.GroupMgmt
{
    /// <summary>
    /// Model class to represent the result of getting all the group.
    /// </summary>
    public class Group
    {
        /// <summary>
        /// Group Id
        /// </summary>
        public string id;
        /// <summary>
        /// Group name
        /// </summary>
        public string name;
        /// <summary>
        /// Group type
        /// </summary>
        public string groupType;

        /// <summary>
        /// Parent group id
        /// </summary>
        public string parentGroupId;

        /// <summary>
        /// Parent group name
        /// </summary>
        public string parentGroupName;
        /// <summary>
        /// Device count
        /// </summary>
        public int devicesCount;
        /// <summary>
        /// Is auto group 
        /// </summary>
        public Boolean isAutoGroup;
        /// <summary>
        /// Group filters
        /// </summary>
        public List<GroupFilter> groupFilters;
    }
    /// <summary>
    /// Model class to represent the group filter. This is only applicable for auto groups.
    /// </summary>
    public class GroupFilter
    {
        /// <summary>
        /// GroupFilter id
        /// </summary>
        public string id;
        /// <summary>
        /// Device properties
        /// </summary>
        public string deviceProperty;
        /// <summary>
        /// Filter function
        /// </summary>
        public string filterFunction;
        /// <summary>
        /// Filter value
        /// </summary>
        public string filterValue;
        /// <summary>
        /// Whether filter is case sensitive
        /// </summary>
        public Boolean isCaseSensitive;
        /// <summary>
        /// Filter operator
        /// </summary>
        public string filterOperator;

    }

    /// <summary>
    /// Model class to use to remove devices from a group.
    /// </summary>
    public class RemoveDevice
    {
        /// <summary>
        /// deviceIds
        /// </summary>
        public List<string> deviceIds;
        /// <summary>
        /// removeFromChildrenGroups
        /// </summary>
        public Boolean removeFromChildrenGroups;
    }
}
