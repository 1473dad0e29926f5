/*
 * Holds optional footer text and an optional organization string, both set through the
 * constructor.
 */
namespace DomainServices.Contracts.Administration.EmailDetails;

public class FooterContract
{
    public string? Text { get; set; }
    public string? Organization { get; set; }
    public FooterContract(string? text, string? organization)
    {
        Text = text;
        Organization = organization;
    }
}
