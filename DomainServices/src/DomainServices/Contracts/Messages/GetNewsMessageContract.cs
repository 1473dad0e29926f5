/*
 * Turns a Message entity into a small contract holding its id, type name, wrapped category and
 * text. The parameterless constructor leaves every property at its default.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Messages;

public class GetNewsMessageContract
{
    public Guid Id { get; set; }
    public string Type { get; set; }
    public EnumContract<MessageCategoryEnum> Category { get; set; }
    public string Text { get; set; }

    public GetNewsMessageContract()
    {
    }

    public GetNewsMessageContract(Message message)
    {
        Id = message.Id;
        // A message whose MessageType is null gives a null Type here rather than throwing.
        Type = message.MessageType?.Name;
        Category = new EnumContract<MessageCategoryEnum>(message.Category);
        Text = message.Text;
    }
}
