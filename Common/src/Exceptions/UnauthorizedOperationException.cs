namespace Common.Exceptions;

public class UnauthorizedOperationException : CxException
{
    public UnauthorizedOperationException()
    {
    }

    /// <summary>
    /// isDomainException marks a failure raised by the domain rules (as opposed to the transport);
    /// isAngularMessageException asks the web client to show the message to the user.
    /// </summary>
    public UnauthorizedOperationException(bool isDomainException, bool isAngularMessageException = false, string message = null)
        : base(message)
    {
        IsDomainException = isDomainException;
        IsAngularMessageException = isAngularMessageException;
    }

    public bool IsDomainException { get; set; }
    public bool IsAngularMessageException { get; set; }
    public bool IsActiveDirectoryAuth { get; set; }
    public bool ForceLogout { get; set; }
    /// <summary>
    /// Authorization failures are expected, so they are not written to the error log by default.
    /// </summary>
    public override bool WriteErrorLog { get; set; } = false;
}
