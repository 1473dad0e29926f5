/*
 * Exception without a message or data; only its type distinguishes it.
 */
using System;

namespace Common.Exceptions;

public class ObjectManagementCulExceededException : Exception
{
    public ObjectManagementCulExceededException()
    {
    }
}
