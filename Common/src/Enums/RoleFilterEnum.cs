/*
 * Role filters with explicit values 0 to 5, with None as 0.
 */
using System;

namespace Common.Enums
{
    [Flags]
    public enum RoleFilterEnum
    {
        None = 0,
        OnlineOrMailForwarding = 1,
        All = 2,
        MailForwarding = 3,
        CurrentDepartment = 4,
        OnlySigningUser = 5
    }
}
