using Common;

namespace DomainServices.Dto.Messages.Receivers
{
    /// <summary>
    /// Free-text receiver, which can be an email address.
    /// </summary>
    public class TextMessageReceiverDto : MessageReceiverDto
    {
        public string Text { get; }

        public TextMessageReceiverDto(string text, bool isCC)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("Message receiver text is required.", nameof(text));
            }

            this.Text = text;
            this.IsCC = isCC;
        }

        /// <summary>
        /// Builds a receiver with null Text, skipping the text check; callers must set no entity
        /// from it without care.
        /// </summary>
        public static TextMessageReceiverDto CreateEmpty()
        {
            return new();
        }

        private TextMessageReceiverDto() { }

        /// <inheritdoc />
        public override TEntity ToEntity<TEntity>()
        {
            return new TEntity
            {
                Text = Text,
                IsEmail = EmailHelper.IsEmail(Text!), //es wird für die Warnzeichen gebraucht, wird in sp_CheckAndUpdateIsEmailFlag mit der gleichen Methode beim letzten Speichern des MessageReceivers geprüft
                IsCC = IsCC
            };
        }
    }
}
