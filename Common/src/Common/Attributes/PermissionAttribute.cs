/*
 * Describes a permission right with an integer mask, a name, the PermissionRightsTypeEnum area it
 * belongs to, and a flag, false unless given, for disabling it on a read-only mission.
 */
namespace Common.Attributes
{
    using Common.Enums.EntityEnums;
    using System;

    public class PermissionAttribute : Attribute
    {
        public int Mask { get; set; }

        /// <summary>
        /// Permission right name
        /// </summary>
        public string Name { get; set; }

        public PermissionRightsTypeEnum RightType { get; set; }

        public bool IsDisabledForReadonlyMission { get; set; }

        public PermissionAttribute(int mask, string name, PermissionRightsTypeEnum type, bool isDisabledForReadonlyMission = false)
        {
            this.Mask = mask;
            this.Name = name;
            this.RightType = type;
            this.IsDisabledForReadonlyMission = isDisabledForReadonlyMission;
        }
    }
}
