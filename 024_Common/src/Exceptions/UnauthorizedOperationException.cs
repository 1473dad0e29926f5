namespace Common.Exceptions;

public class UnauthorizedOperationException : CxException
{
    public bool IsActiveDirectoryAuth { get; set; }
    public bool ForceLogout { get; set; }
    /// <summary>
    /// Authorization failures are expected, so they are not written to the error log by default.
    /// </summary>
    public override bool WriteErrorLog { get; set; } = false;
}
