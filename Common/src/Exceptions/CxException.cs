/*
 * Base exception whose virtual WriteErrorLog defaults to true; UnauthorizedOperationException
 * overrides it to false.
 */
using System;

namespace Common.Exceptions;

public class CxException : Exception
{
    public virtual bool WriteErrorLog { get; set; } = true;

    public CxException()
    {
    }

    public CxException(string message)
        : base(message)
    {
    }
}
