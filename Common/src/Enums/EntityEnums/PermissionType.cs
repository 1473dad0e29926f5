/*
 * Four page permission kinds numbered 1 to 4; since numbering starts at 1, the default value 0
 * matches no named member.
 */
namespace Common.Enums.EntityEnums
{
    #region snippet_PagePermissionType

    public enum PermissionType
    {
        Read = 1,
        Write = 2,
        Delete = 3,
        Print = 4
    }

    #endregion snippet_PagePermissionType
}
