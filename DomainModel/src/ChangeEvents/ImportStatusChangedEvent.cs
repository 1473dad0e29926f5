/*
 * Reports the progress or outcome of an import as counts of added, updated and skipped records
 * against the input count. Three constructors share the counts and user: a plain one, one that
 * adds a free-text current status, and one that adds a result code with translated messages.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents
{
    public class ImportStatusChangedEvent : ChangeEventBase
    {
        public ImportStatusChangedEvent(int added, int updated, int skipped, int inputCount, Guid? userId)
        {
            Added = added;
            Updated = updated;
            Skipped = skipped;
            InputCount = inputCount;
            UserId = userId;
            // Every constructor chains to this one, so each instance has the inherited ActionType
            // set to Add, whichever variant is used.
            ActionType = ActionTypeEnum.Add;
        }

        public ImportStatusChangedEvent(int added, int updated, int skipped, int inputCount, string currentStatus, Guid? userId) : this(added, updated, skipped, inputCount, userId)
        {
            CurrentStatus = currentStatus;
        }

        public ImportStatusChangedEvent(int added, int updated, int skipped, int inputCount,
            ImportStatusResultEnum importStatusResult, List<TranslatedClientMessage> translatedClientMessages, Guid? userId) : this(added, updated, skipped, inputCount, userId)
        {
            ImportStatusResult = importStatusResult;
            TranslatedClientMessages = translatedClientMessages;
        }

        public int Added { get; set; }
        public int Updated { get; set; }
        public int Skipped { get; set; }
        public int InputCount { get; set; }
        public string CurrentStatus { get; set; }
        public Guid? UserId { get; set; }
        public ImportStatusResultEnum ImportStatusResult { get; set; }
        public List<TranslatedClientMessage> TranslatedClientMessages { get; set; }
        /// <summary>
        /// No constructor sets ResultExtra, so callers assign it afterwards.
        /// </summary>
        public string ResultExtra { get; set; }
    }
}
