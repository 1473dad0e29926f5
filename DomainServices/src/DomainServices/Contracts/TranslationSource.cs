// Stand-in for the translation resource class TranslationSource whose resource file is not part
// of this tree. The contracts name their validation message keys with
// nameof(TranslationSource.<Key>); each member here is that key, and its value is the key.
namespace DomainServices.Contracts;

public static class TranslationSource
{
    public const string MessageForm_AtLeastOneReceiverRequired = nameof(MessageForm_AtLeastOneReceiverRequired);
    public const string MessageForm_CCReceiverNotAllowedForNote = nameof(MessageForm_CCReceiverNotAllowedForNote);
    public const string MessageForm_InvalidReceiver = nameof(MessageForm_InvalidReceiver);
    public const string MessageForm_InvalidSender = nameof(MessageForm_InvalidSender);
    public const string MessageForm_MessagePlannedDateIsIncomplete = nameof(MessageForm_MessagePlannedDateIsIncomplete);
    public const string MessageForm_StorybookMessageCanOnlyHaveOneReceiver = nameof(MessageForm_StorybookMessageCanOnlyHaveOneReceiver);
}
