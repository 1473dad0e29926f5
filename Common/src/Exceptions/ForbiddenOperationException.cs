/*
 * Exception for a refused operation, with an optional message and no added data.
 */
using System;

namespace Common.Exceptions;

public class ForbiddenOperationException : Exception
{
    public ForbiddenOperationException()
    {
    }

    public ForbiddenOperationException(string message)
        : base(message)
    {
    }
}
