/*
 * Returns DateTime.UtcNow behind the IDateTimeProvider interface.
 */
using System;
using Common.Interfaces;

namespace Common.Services
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }
    }
}
