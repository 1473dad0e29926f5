/*
 * Records one mission a user has opened and whether it is read-only. A copy method and a value
 * comparer let lists of opened missions be copied and compared by content rather than by
 * reference. The session permission checks read these entries to decide read-only access.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace MiviZo.Infrastructure.UserSession.Models
{
    public class OpenedMission
    {
        public Guid MissionId { get; set; }
        public bool IsReadonly { get; set; }

        public OpenedMission(Guid missionId, bool isReadonly)
        {
            MissionId = missionId;
            IsReadonly = isReadonly;
        }

        public OpenedMission CreateCopy()
        {
            return new OpenedMission(MissionId, IsReadonly);
        }

        public bool CompareByValue(OpenedMission openedMission)
        {
            // Compares both fields; the argument must not be null.
            return MissionId == openedMission.MissionId && IsReadonly == openedMission.IsReadonly;
        }

        public class ComparerByValue : IEqualityComparer<OpenedMission>
        {
            public bool Equals(OpenedMission x, OpenedMission y)
            {
                // Delegates to CompareByValue on x, so x must not be null; y must not be null
                // either.
                return x.CompareByValue(y);
            }

            public int GetHashCode([DisallowNull] OpenedMission obj)
            {
                // Hashes the same two fields that Equals compares, so equal entries share a hash,
                // as HashSet and Distinct require.
                return (obj.MissionId, obj.IsReadonly).GetHashCode();
            }
        }
    }
}
