/*
 * Copies message, inner exception and Source from the wrapped exception, but does not keep that
 * exception itself.
 */
using System;

namespace Common.Exceptions;

public class SystemInfoHelperException : ApplicationException
{
    public SystemInfoHelperException(Exception ex)
        : base(ex.Message, ex.InnerException)
    {
        Source = ex.Source;
    }
}
