/*
 * Exception raised when an inner transaction scope asks to roll back a transaction it only joined.
 */
using System;
using System.Runtime.Serialization;

namespace Framework.DataAccess.Exceptions;

public class TransactionRollbackException : Exception
{
    public TransactionRollbackException() { }

    public TransactionRollbackException(string message) :
        base(message) { }

    public TransactionRollbackException(string message, Exception innerException) :
        base(message, innerException) { }

    protected TransactionRollbackException(SerializationInfo info, StreamingContext context) :
        base(info, context) { }
}
