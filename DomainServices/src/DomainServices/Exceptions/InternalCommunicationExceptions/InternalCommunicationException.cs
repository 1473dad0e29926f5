/*
 * Exception for internal communication errors, built with a message and, optionally, the inner
 * exception that caused it.
 */
using System;

namespace DomainServices.Exceptions.InternalCommunicationExceptions
{
    public class InternalCommunicationException : Exception
    {
        public InternalCommunicationException(string message) : base(message) { }
        public InternalCommunicationException(string message, Exception innerException) : base(message, innerException) { }
    }
}
