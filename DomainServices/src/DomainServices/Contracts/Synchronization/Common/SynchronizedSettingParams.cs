/*
 * Immutable date for a synchronized setting, set only in the constructor.
 */
using System;

namespace DomainServices.Contracts.Synchronization.Common
{
    public class SynchronizedSettingParams
    {
        public DateTime Date { get; private set; }

        public SynchronizedSettingParams(DateTime date)
        {
            Date = date;
        }
    }
}
