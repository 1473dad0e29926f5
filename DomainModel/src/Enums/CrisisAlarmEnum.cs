/*
 * Alarm levels marked GenerateClientEnum; numbering starts at 1, so an unset zero value matches no
 * member.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using System;

namespace DomainModel.Enums
{
    [GenerateClientEnum]
    public enum CrisisAlarmEnum : Int32
    {
        NoAlarm = 1,

        PreCrisisAlarm = 2,

        CrisisAlarm = 3,

        UnusualEvent = 4
    }
}
