/*
 * Answers whether an object management level belongs to a named set, using a table that holds one
 * array per ObjectManagementLevelSetEnum member.
 */
using System.Diagnostics.CodeAnalysis;

namespace Licensing.Enums;

public static class ObjectManagementLevelExtensions
{
    static readonly Dictionary<ObjectManagementLevelSetEnum, ObjectManagementLevelEnum[]> sets = new()
    { 
        {ObjectManagementLevelSetEnum.Basic_Advanced_Enterprise_Platinum,new ObjectManagementLevelEnum[] { ObjectManagementLevelEnum.Basic, ObjectManagementLevelEnum.Advanced, ObjectManagementLevelEnum.Enterprise, ObjectManagementLevelEnum.Platinum } },
        {ObjectManagementLevelSetEnum.Advanced_Enterprise_Platinum,new ObjectManagementLevelEnum[] { ObjectManagementLevelEnum.Advanced, ObjectManagementLevelEnum.Enterprise, ObjectManagementLevelEnum.Platinum } }, 
        {ObjectManagementLevelSetEnum.Enterprise_Platinum,new ObjectManagementLevelEnum[] { ObjectManagementLevelEnum.Enterprise, ObjectManagementLevelEnum.Platinum } }
    };

    /// <summary>
    /// Free is in no array, so Check returns false for it. Basic passes only
    /// Basic_Advanced_Enterprise_Platinum, and a set value outside the table throws
    /// KeyNotFoundException.
    /// </summary>
    static public bool Check(this ObjectManagementLevelEnum lvl, ObjectManagementLevelSetEnum requiredLevels)
        => sets[requiredLevels].Contains(lvl);
}
