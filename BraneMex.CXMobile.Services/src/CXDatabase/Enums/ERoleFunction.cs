/*
 * Defines role functions as bit flags that Role.Functions stores combined, so one role can hold
 * several; for example Leader plus StartInDiaryMode is 65536 + 1048576 = 1114112. No member uses
 * 1024, 2048 or 524288.
 */
using System;

namespace BraneMex.CXMobile.Services.CXDatabase.Enums
{
    /// <summary>
    /// With Flags, ToString of a combined value gives comma-separated member names instead of a
    /// bare number.
    /// </summary>
    [Flags]
    public enum ERoleFunction
    {
        /// <summary>
        /// Because None is zero, HasFlag(None) is true for every value, so it cannot test for an
        /// empty set.
        /// </summary>
        [Obsolete("obsolete to be hidden in CX5.")]
        None = 0,
        QualityManager = 1,
        Assistant = 2,
        MultipleLogin = 4,
        AutomaticCopy = 8,
        [Obsolete("'Operation' - not used in CX5.")]
        AutomaticCopyFromResourcesMsg = 16,
        DefaultVictimsReportReceiver = 32,
        NotByPassQualityManager = 64,
        [Obsolete("'IncomingMailMonitoring' in MessageTasksRights should be used instead (CXW-3905 Processing external messages in the reporting system), use this only in migration.")]
        IncomingMailMonitoring = 128,
        SetFilterStatusPressRelease = 256,
        SetFilterStatusSituationReport = 512,
        Radio = 4096,
        [Obsolete("Not used in CX5.")]
        Mobile = 8192,
        ExternalRole = 16384,
        InternalRole = 32768,
        Leader = 65536,
        ExternalUserViaEmailRole = 131072,
        [Obsolete("Not used in CX5.")]
        IsTemplate = 262144,
        /// <summary> Show the Diary mode when starting Dorbevex</summary>
        StartInDiaryMode = 1048576,
        ResourceRole = 2097152,
        DorbevexRole = 4194304,
        ObjectManagementManager = 8388608,
    }
}
