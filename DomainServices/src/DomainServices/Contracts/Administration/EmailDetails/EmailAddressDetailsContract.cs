/*
 * Carries an optional email address and an optional sender identification string, both set once
 * through the constructor.
 */
namespace DomainServices.Contracts.Administration.EmailDetails;

public class EmailAddressDetailsContract
{
    public string? EmailAddress { get; set; }
    public string? SenderIdentification { get; set; }
    public EmailAddressDetailsContract(string? address, string? identification)
    {
        EmailAddress = address;
        SenderIdentification = identification;
    }
}
