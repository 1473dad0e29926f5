/*
 * Parameterless base exception for the four session exceptions that derive from it.
 */
using System;

namespace Common.Exceptions;

public class SessionException : Exception
{
    public SessionException()
    {
    }
}
