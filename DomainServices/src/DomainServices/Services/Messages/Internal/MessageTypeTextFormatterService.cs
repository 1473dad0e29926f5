/*
 * Builds the display text for a message's type: a "Type/SubType" name for ordinary and external
 * messages, or a localized category label otherwise. All three GetText overloads end in the
 * string-based one. The entity overload passes the entities' names, and the id overload first
 * loads the message's category and the type and subtype names through the repositories. The
 * localized label is used for external messages with no type name and for every category other
 * than Message and ExternalMessage.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages.Internal;

public class MessageTypeTextFormatterService : IMessageTypeTextFormatterService
{
    private readonly ILocalizationProvider localizationProvider;
    private readonly IRepository<Message> messageRepository;
    private readonly IRepository<MessageType> messageTypeRepository;
    private readonly IRepository<MessageSubType> messageSubTypeRepository;

    public MessageTypeTextFormatterService(
        ILocalizationProvider localizationProvider,
        IRepository<Message> messageRepository,
        IRepository<MessageType> messageTypeRepository,
        IRepository<MessageSubType> messageSubTypeRepository)
    {
        this.localizationProvider = localizationProvider;
        this.messageRepository = messageRepository;
        this.messageTypeRepository = messageTypeRepository;
        this.messageSubTypeRepository = messageSubTypeRepository;
    }

    public string GetText(MessageCategoryEnum messageCategory, string? messageTypeName, string? messageSubTypeName)
    {
        // A null type name becomes empty, so the Message branch never returns null.
        messageTypeName ??= string.Empty;
        // The subtype is appended only when both names are non-empty. For example, ("Fire",
        // "Alarm") gives "Fire/Alarm", while ("", "Alarm") gives "" and ("Fire", null) gives
        // "Fire".
        var fullTypeName = string.IsNullOrEmpty(messageTypeName) == false &&
                           string.IsNullOrEmpty(messageSubTypeName) == false
            ? $"{messageTypeName}/{messageSubTypeName}"
            : messageTypeName;

        // Message returns the composed name even when it is empty. ExternalMessage falls back to
        // the localized category label only when no name was composed.
        return messageCategory switch
        {
            MessageCategoryEnum.Message => fullTypeName,
            MessageCategoryEnum.ExternalMessage => !string.IsNullOrEmpty(fullTypeName)
                ? fullTypeName
                : localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(messageCategory)),
            _ => localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(messageCategory)),
        };
    }

    public string GetText(MessageCategoryEnum messageCategory, MessageType? messageType, MessageSubType? messageSubType)
        => GetText(messageCategory, messageType?.Name, messageSubType?.Name);

    public async Task<string> GetText(Guid messageId, Guid? messageTypeId, Guid? messageSubTypeId)
    {
        var messageCategory = await GetMessageCategory(messageId);
        // Passing empty strings here gives the same text as passing nulls, because the formatter
        // treats empty and null alike. A subtype id without a type id is ignored and never looked
        // up.
        if (messageTypeId.HasValue)
        {
            var messageTypeName = await GetMessageTypeName(messageTypeId.Value);
            if (messageSubTypeId.HasValue)
            {
                var messageSubTypeName = await GetMessageSubTypeName(messageSubTypeId.Value);
                return GetText(messageCategory, messageTypeName, messageSubTypeName);
            }
            return GetText(messageCategory, messageTypeName, string.Empty);
        }
        return GetText(messageCategory, string.Empty, string.Empty);
    }

    /// <summary>
    /// The category stored on the message, not one supplied by the caller, decides which formatting
    /// branch applies.
    /// </summary>
    private async Task<MessageCategoryEnum> GetMessageCategory(Guid messageId)
        => (await messageRepository.GetSingleByIdAsync(messageId)).Category;

    private async Task<string> GetMessageTypeName(Guid messageTypeId)
        => (await messageTypeRepository.GetSingleByIdAsync(messageTypeId)).Name;

    private async Task<string> GetMessageSubTypeName(Guid messageSubTypeId)
        => (await messageSubTypeRepository.GetSingleByIdAsync(messageSubTypeId)).Name;
}
