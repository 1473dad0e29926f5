/*
 * A success or failure result that carries a TranslatedClientMessage.
 */
using Common;

namespace DomainServices.Contracts.Common;

public class TranslatedOperationResultContract
{
    public bool Success { get; set; } = true;
    public TranslatedClientMessage Message { get; set; } = null!;

    /// <summary>
    /// Success is true by default, and Message stays null until it is assigned.
    /// </summary>
    public TranslatedOperationResultContract()
    {
        this.Success = true;
    }

    public TranslatedOperationResultContract(bool success, TranslatedClientMessage message)
    {
        this.Success = success;
        this.Message = message;
    }
}
