/*
 * Exception for synchronization errors, built with a message and, optionally, the underlying inner
 * exception.
 */
using System;

namespace DomainServices.Exceptions.SynchronizationExceptions
{
    public class SynchronizationException : Exception
    {
        public SynchronizationException(string message) : base(message) { }
        public SynchronizationException(string message, Exception innerException) : base(message, innerException) { }
    }
}
