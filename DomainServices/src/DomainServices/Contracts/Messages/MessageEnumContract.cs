/*
 * Describes one enum value by its number, name and translation key.
 */
namespace DomainServices.Contracts.Messages;

public class MessageEnumContract
{
    public int Id { get; set; }
    
    public string Name { get; set; }
    
    public string TranslationKey { get; set; }
}
