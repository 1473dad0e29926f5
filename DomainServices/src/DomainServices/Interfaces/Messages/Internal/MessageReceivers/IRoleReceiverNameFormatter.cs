/*
 * Internal contract formatting a role receiver name as a ValueTask string from a role and an
 * optional department, given by ids or by names.
 */
using DomainModel.Entitites.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal.MessageReceivers
{
    internal interface IRoleReceiverNameFormatter
    {
        ValueTask<string> Format(Guid roleId);

        ValueTask<string> Format(Guid roleId, Guid? departmentId);

        ValueTask<string> Format(string roleName);

        ValueTask<string> Format(string roleName, string departmentName);

        /// <summary>
        /// Unlike the Format overloads, this returns a plain Task and yields no string.
        /// </summary>
        Task RefreshDepartmentStationAbbreviationCache(Guid departmentId);
    }
}
