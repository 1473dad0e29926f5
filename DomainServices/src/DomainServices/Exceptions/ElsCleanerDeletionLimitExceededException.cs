/*
 * Exception that carries how many entries were deleted when a deletion limit was exceeded, and
 * uses the default message.
 */
using System;
namespace DomainServices.Exceptions
{
    public class ElsCleanerDeletionLimitExceededException : Exception
    {
        public int NumberOfDeletedEntries { get; set; }
        public ElsCleanerDeletionLimitExceededException(int numberOfDeletedEntries)
        {
            this.NumberOfDeletedEntries = numberOfDeletedEntries;
        }
    }
}
