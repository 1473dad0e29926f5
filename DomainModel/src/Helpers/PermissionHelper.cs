/*
 * Looks up the PermissionAttribute on a PermissionRightsEnum member through reflection and returns
 * null when the member has no such attribute.
 */
using System.Linq;
using Common.Attributes;
using Common.Enums.EntityEnums;

namespace DomainModel.Helpers
{
    public static class PermissionHelper
    {
        public static PermissionAttribute GetPermissionAttributeFromEnum(PermissionRightsEnum value)
        {
            var enumType = typeof(PermissionRightsEnum);
            // A value that is not a declared member has a number as its ToString, so GetMember
            // finds nothing and the method returns null.
            var memberInfo = enumType.GetMember(value.ToString()).FirstOrDefault();
            // With inherit set to false, only attributes declared directly on the member are read,
            // and the first one found is returned.
            return memberInfo?.GetCustomAttributes(typeof(PermissionAttribute), false)?.FirstOrDefault() as PermissionAttribute;
        }
    }
}
