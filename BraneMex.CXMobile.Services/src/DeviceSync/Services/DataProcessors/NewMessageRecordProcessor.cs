/*
 * Relays message records that arrive through device sync to the CX5 server and stores their
 * attachments locally. Only PUT records of four entity types are accepted. Sender and receiver
 * records, and attachments whose message has not been sent yet, are parked in the shared memory
 * cache for five minutes under keys scoped by user, type and id. A message record picks up its
 * cached sender and receiver, is mapped to a form and posted either as a new message or as a
 * processing status update. After a successful post, the message's state is cached and any parked
 * attachments are written to the database with the server-issued message id.
 */
using BraneMex.CXMobile.Services.CX5Api.Abstractions;
using BraneMex.CXMobile.Services.CX5Api.Abstractions.Models;
using BraneMex.CXMobile.Services.CXDatabase;
using BraneMex.CXMobile.Services.DeviceSync.Models;
using BraneMex.CXMobile.Services.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using MessageCategoryEnum = Common.Enums.EntityEnums.MessageCategoryEnum;

namespace BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors
{
    /// <summary>
    /// The attribute names the static CanProcess, so the same type test is available without an
    /// instance; CanProcessData simply delegates to it.
    /// </summary>
    [ProcessorTypeSelector(nameof(CanProcess))]
    public class NewMessageRecordProcessor : ISyncDataProcessor
    {
        /// <summary>
        /// Shared across calls; it is the only place where sender, receiver, attachment and message
        /// state survive between separate ProcessData invocations.
        /// </summary>
        private IMemoryCache _cache;
        private ICxCoreService _cxService;
        private ILogger<NewMessageRecordProcessor> _logger;
        /// <summary>
        /// Applied as an absolute lifetime from the moment an entry is first Set, so records that
        /// are not paired within this window are dropped.
        /// </summary>
        private const int CacheMaxLifetimeMinutes = 5;
        /// <summary>
        /// First segment of every key built by BuildCacheKey, keeping these entries apart from
        /// other users of the same cache.
        /// </summary>
        private const string MsgCacheKeyPrefix = "sync_msg:";
        private const string MessageEntity = "Message";
        private const string MessageSenderEntity = "MessageSender";
        private const string MessageReceiverEntity = "MessageReceiver";
        /// <summary>
        /// Doubles as the attachment record type and as the entity segment of the key for the
        /// parked attachment list.
        /// </summary>
        private const string MessageAttachment = "MessageAttachment";

        /// <summary>
        /// A message state starts as Pending, becomes Processed after the server accepts it, and
        /// becomes Failed if reading the response or saving attachments throws.
        /// </summary>
        public enum EMessageProcessingState
        {
            Pending,
            Processed,
            Failed
        }

        public NewMessageRecordProcessor(IMemoryCache cache, ICxCoreService cxService, ILogger<NewMessageRecordProcessor> logger)
        {
            _cache = cache;
            _cxService = cxService;
            _logger = logger;
        }

        public bool CanProcessData(Data data)
        {
            return CanProcess(data);
        }

        public bool IsCxApiRequest => true;

        /// <summary>
        /// Accepts only records whose op is exactly "PUT" and whose type matches one of the four
        /// entity names; the comparison is ordinal and case-sensitive, so "put" or "message" are
        /// rejected.
        /// </summary>
        public static bool CanProcess(Data data)
        {
            if (data.op != "PUT")
                return false;
            switch (data.type)
            {
                case MessageSenderEntity:
                case MessageReceiverEntity:
                case MessageEntity:
                case MessageAttachment:
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// Every path that finishes normally returns true, including records that are dropped or
        /// rejected by the server; exceptions from MapData or from attachment saving on the
        /// immediate path still propagate to the caller.
        /// </summary>
        public async Task<bool> ProcessData(Data data, CxCoreDbContext dbContext)
        {
            // The user segment keeps cache entries of different users apart even when record ids
            // collide.
            var (user, _) = _cxService.GetEnv();
            switch (data.type)
            {
                case MessageSenderEntity:
                case MessageReceiverEntity:
                    {
                        var id = data.id;
                        var cacheKey = BuildCacheKey(user, data.type, id);
                        // Only the first record for a given id is cached; a later PUT for the same
                        // sender or receiver within the lifetime leaves the earlier copy in place.
                        if (!_cache.TryGetValue(cacheKey, out Data existing))
                        {
                            existing = data;
                            _cache.Set(cacheKey, existing, TimeSpan.FromMinutes(CacheMaxLifetimeMinutes));
                        }
                    }
                    break;
                case MessageAttachment:
                    {
                        // Without a MessageId the key ends in an empty segment, e.g.
                        // "sync_msg:u1_MessageAggregateState_", so all such attachments share one
                        // key.
                        var attachmentMsg = data.data.TryGetValue("MessageId", out var mid) ? mid.ToString() : null;
                        var msgCacheKey = BuildCacheKey(user, "MessageAggregateState", attachmentMsg);

                        // A cached aggregate state exists only after its message was sent
                        // successfully, so the attachment can be saved right away against the
                        // server id.
                        if (_cache.TryGetValue(msgCacheKey, out MessageAggregateState state) && state != null)
                        {
                            await ProcessAttachments(state, new List<Data> { data }, dbContext);
                        }
                        else
                        {
                            var attCacheKey = BuildCacheKey(user, MessageAttachment, attachmentMsg);
                            // IMemoryCache returns the stored list by reference, so adding to it
                            // updates the cached entry without a new Set, and the list keeps the
                            // expiry of its first attachment.
                            if (_cache.TryGetValue(attCacheKey, out List<Data> pendingAttachments) && pendingAttachments != null)
                            {
                                pendingAttachments.Add(data);
                            }
                            else
                            {
                                _cache.Set(attCacheKey, new List<Data> { data }, TimeSpan.FromMinutes(CacheMaxLifetimeMinutes));
                            }
                        }
                    }
                    break;
                case MessageEntity:
                    {
                        // Built fresh for each message record; it is cached only after a
                        // successful send.
                        var messageAggregateState = new MessageAggregateState
                            {
                            MessageId = data.id,
                            ProcessingState = EMessageProcessingState.Pending,
                            Message = data
                            };

                        // Load cached Receiver
                        var receiverId = data.data.TryGetValue("ReceiverId", out var rid) ? rid.ToString() : null;
                        var senderId = data.data.TryGetValue("SenderId", out var sid) ? sid.ToString() : null;

                        // An absent or blank id counts as loaded, so sender and receiver are
                        // optional; a non-blank id whose record is not in cache blocks the send.
                        var receiverLoaded = TryAddRecordFromCache(messageAggregateState, user, MessageReceiverEntity, receiverId, (state, r) => state.Receiver = r);
                        var senderLoaded = TryAddRecordFromCache(messageAggregateState, user, MessageSenderEntity, senderId, (state, r) => state.Sender = r);

                        // ensure sender and receiver loaded
                        if (!(receiverLoaded && senderLoaded))
                        {
                            // The message is skipped and nothing about it is cached, so a sender
                            // or receiver arriving later does not trigger a resend from here.
                            return true;
                        }

                        // Prepare Contracts
                        var form = MapData(data, messageAggregateState.Sender, messageAggregateState.Receiver);

                        // Determine the call path based on message category
                        bool isStatusUpdateMessage = form.Category == (int)MessageCategoryEnum.ProcessingNote ||
                                                     form.Category == (int)MessageCategoryEnum.CompletionNote;

                        HttpResponseMessage res;
                        if (isStatusUpdateMessage)
                        {
                            if (form.ParentMessageId == null)
                            {
                                _logger.LogError("Cannot send processing/completion message with category {Category} to CX5 server because ParentMessageId is null. MessageId: {MessageId}",
                                    form.Category, data.id);
                                return true;
                            }

                            // CompletionNote maps to Completed and ProcessingNote to InProcess;
                            // the role comes from the mapped sender, not from the creator role
                            // used by SendMessage.
                            var statusUpdate = new PostMessageProcessingUpdate
                            {
                                MessageId = form.ParentMessageId ?? throw new ArgumentNullException(nameof(form.ParentMessageId)),
                                MessageProcessingStatus = form.Category == (int)MessageCategoryEnum.CompletionNote
                                    ? MessageProcessingStatusEnum.Completed
                                    : MessageProcessingStatusEnum.InProcess,
                                MessageProcessingText = form.Text,
                                RoleId = form.Sender?.RoleId,
                                MissionId = form.MissionId,
                            };

                            res = await _cxService.SendMsgStatusUpdate(statusUpdate);
                        }
                        else
                        {
                            res = await _cxService.SendMessage(form);
                        }

                        // A null response passes this check and is handled inside the try block; a
                        // non-success response is logged with its body and the message is not
                        // cached, so its parked attachments stay until expiry.
                        if (res != null && !res.IsSuccessStatusCode)
                        {
                            var errorContent = await res.Content.ReadAsStringAsync();
                            _logger.LogError("Failed to send new message to CX5 server. StatusCode: {StatusCode}, Response: {Response}", res.StatusCode, errorContent);
                            return true;
                        }

                        // Deserialize and Process Response
                        try
                        {
                            if (res == null)
                            {
                                _logger.LogError("CX5 response is null for message {MessageId}", data.id);
                                return true;
                            }

                            // The server's Id becomes MessageIdNew; a missing Id leaves it null,
                            // and ProcessAttachments then refuses to save attachments for this
                            // message.
                            var responseData = await res.Content.ReadFromJsonAsync<CxResult>();
                            _logger.LogInformation("Successfully sent {TableName} to CX5 server. Response: {@Response}", MessageEntity, responseData);

                            messageAggregateState.ProcessingState = EMessageProcessingState.Processed;
                            messageAggregateState.MessageIdNew = responseData?.Id;
                            // Update cache with the processed state        
                            var msgCacheKey = BuildCacheKey(user, "MessageAggregateState", messageAggregateState.MessageId);
                            // Caching the processed state lets attachments that arrive after this
                            // point be saved at once through the attachment branch.
                            _cache.Set(msgCacheKey, messageAggregateState, TimeSpan.FromMinutes(CacheMaxLifetimeMinutes));
                            // Process any pending attachments for this message
                            var attCacheKey = BuildCacheKey(user, MessageAttachment, messageAggregateState.MessageId);
                            if (_cache.TryGetValue(attCacheKey, out List<Data> attachmentsToProcess) && attachmentsToProcess != null)
                            {
                                // For Processing and Completed messages, any attachments sent with
                                // them are discarded rather than saved. Otherwise the parked list is
                                // removed only after the attachments have been saved.
                                if (isStatusUpdateMessage)
                                {
                                    // Attachments parked for a status-update message are
                                    // discarded; returning here skips ProcessAttachments entirely.
                                    _cache.Remove(attCacheKey);
                                    // Skip attachment processing for processing/completion status updates
                                    return true;
                                }
                                
                                await ProcessAttachments(messageAggregateState, attachmentsToProcess, dbContext);
                                // Removed only after a successful save, so a failure in
                                // ProcessAttachments leaves the parked list in cache until it
                                // expires.
                                _cache.Remove(attCacheKey);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The object was already placed in cache above and the cache keeps the
                            // reference, so if saving attachments throws, the cached state also
                            // becomes Failed and later attachments for this message are refused by
                            // ProcessAttachments.
                            messageAggregateState.ProcessingState = EMessageProcessingState.Failed;
                            // Here res is non-null, because the null case returned earlier, so its
                            // body can be read again for the log.
                            _logger.LogError(ex, "Failed to process CX5 response or save attachments for message {MessageId}. Response content: {ResponseContent}", data.id, await res.Content.ReadAsStringAsync());
                            return true;
                        }
                    }

                    break;
                default:
                    _logger.LogWarning("Unsupported data type {DataType} for NewMessageRecordProcessor", data.type);
                    break;
            }
            return true;
        }
        /// <summary>
        /// Called from the attachment branch with one record and from the message branch with the
        /// parked list; all rows are added to the context and written with a single
        /// SaveChangesAsync.
        /// </summary>
        private async Task ProcessAttachments(MessageAggregateState messageAggregateState, List<Data> attachmentsToProcess, CxCoreDbContext dbContext)
        {
            if (attachmentsToProcess == null || attachmentsToProcess.Count == 0)
            {
                return;
            }

            // Attachments are linked to the server-issued id, so without a Processed state and a
            // non-empty MessageIdNew nothing is saved.
            if (messageAggregateState.ProcessingState != EMessageProcessingState.Processed ||
                string.IsNullOrEmpty(messageAggregateState.MessageIdNew))
            {
                _logger.LogError("Cannot process attachments for message {MessageId} because message is not processed successfully. Current processing state: {ProcessingState}",
                    messageAggregateState.MessageId, messageAggregateState.ProcessingState);
                return;
            }

            foreach (var item in attachmentsToProcess)
            {
                // Add attachments to the database for processed message
                var attachmentId = item.id;
                var ownerMessageId = item.data.TryGetValue("MessageId", out var msgIdVal) ? msgIdVal.ToString() : null;
                var documentArchiveFileId = item.data.TryGetValue("DocumentArchiveFileId", out var fileIdVal) ? fileIdVal.ToString() : null;
                var attachmentName = item.data.TryGetValue("Name", out var nameVal) ? nameVal.ToString() : null;
                // Missing or non-numeric FileCategory falls back to 1; for example "3" gives 3 and
                // "abc" gives 1.
                var fileCategory = item.data.TryGetValue("FileCategory", out var categoryVal) && int.TryParse(categoryVal.ToString(), out var cat) ? cat : 1; // Default to 1

                // Note: We must use the new MessageId from the CX5 response, then the ParentMessageId from the template could be empty.
                dbContext.MessageAttachments.Add(new MessageAttachment
                {
                    Id = Guid.Parse(attachmentId),
                    Name = attachmentName ?? $"unknown_{Guid.NewGuid()}",
                    FileCategory = fileCategory,
                    MessageId = Guid.Parse(messageAggregateState.MessageIdNew),
                    DocumentArchiveFileId = Guid.TryParse(documentArchiveFileId, out var archiveId) ? archiveId : Guid.Empty,
                    SiteId = ColumnValueConverter.DefaultSiteId
                });

            }
            await dbContext.SaveChangesAsync();
        }
        /// <summary>
        /// For example user "u1", type "MessageSender" and id "abc" give
        /// "sync_msg:u1_MessageSender_abc"; a null id yields an empty last segment.
        /// </summary>
        private string BuildCacheKey(string user, string entityType, string entityId)
        {
            return $"{MsgCacheKeyPrefix}{user}_{entityType}_{entityId}";
        }

        /// <summary>
        /// Returns true when the id is blank or the record is found and assigned through
        /// setRecordAction; returns false only for a non-blank id missing from cache.
        /// </summary>
        private bool TryAddRecordFromCache(MessageAggregateState state, string user, string entityType, string entityId, Action<MessageAggregateState, Data> setRecordAction)
        {
            if (string.IsNullOrWhiteSpace(entityId))
            {
                return true;
            }

            var cacheKey = BuildCacheKey(user, entityType, entityId);
            if (_cache.TryGetValue(cacheKey, out Data record) && record != null)
            {
                setRecordAction(state, record);
                return true;
            }
            else
            {
                // The logged record id is the full cache key, not the bare entity id.
                _logger.LogInformation("Related {RecordType} record '{RecordId}' not found in cache for message {MessageId}", entityType, cacheKey, state.MessageId);
                return false;
            }
        }

        /// <summary>
        /// Sender and receiver may be null, in which case Sender and Receivers on the form are
        /// null.
        /// </summary>
        private PostMessageForm MapData(Data msg, Data sender, Data receiver)
        {
            var objMessage = ObjMessage.CreateFromData(msg);
            var objSender = sender != null ? ObjSender.CreateFromData(sender) : null;
            var objReceiver = receiver != null ? ObjReceiver.CreateFromData(receiver) : null;

            var form = new PostMessageForm
            {
                MessageTypeId = objMessage.MessageTypeId != null ? Guid.Parse(objMessage.MessageTypeId) : null,
                MissionId = objMessage.MissionId != null ? Guid.Parse(objMessage.MissionId) : throw new ArgumentNullException(nameof(objMessage.MissionId)),
                TransportWay = objMessage.TransportWay,
                Direction = objMessage.Direction,
                Priority = objMessage.Priority,
                Status = objMessage.Status,
                Text = objMessage.Text ?? "",
                Accuracy = objMessage.Accuracy,
                IsNote = objMessage.IsNote == 1 || objMessage.Category == (int)MessageCategoryEnum.Note,
                Category = objMessage.Category,
                MapAddress = objMessage.MapAddress ?? "",
                MapLatitude = objMessage.MapLatitude,
                MapLongitude = objMessage.MapLongitude,
                ParentMessageId = objMessage.ParentMessageId != null ? Guid.Parse(objMessage.ParentMessageId) : null,
                Receivers = objReceiver == null ? null : new List<AddMessageReceiverContract>
                {
                    new AddMessageReceiverContract
                    {
                        // Guid.TryParse yields false for null or malformed strings, so each target
                        // id becomes null instead of throwing.
                        RoleId = Guid.TryParse(objReceiver.RoleId, out var rid) ? rid : null,
                        DepartmentId = Guid.TryParse(objReceiver.DepartmentStationId, out var did) ? did : null,
                        MissionResourceId = Guid.TryParse(objReceiver.MissionResourceId, out var mrid) ? mrid : null,
                        ReceiverGroupId = Guid.TryParse(objReceiver.ReceiverGroupId, out var rgid) ? rgid : null,
                        OrganogramAreaId = Guid.TryParse(objReceiver.OrganogramAreaId, out var oaid) ? oaid : null,
                        Text = string.IsNullOrEmpty(objReceiver.RoleId) && string.IsNullOrEmpty(objReceiver.DepartmentStationId) && string.IsNullOrEmpty(objReceiver.MissionResourceId) && string.IsNullOrEmpty(objReceiver.ReceiverGroupId) && string.IsNullOrEmpty(objReceiver.OrganogramAreaId) ? objReceiver.Text : null,
                    }
                },
                RoleId = objMessage.CreatorRoleId != null ? Guid.Parse(objMessage.CreatorRoleId) : throw new ArgumentNullException(nameof(objMessage.CreatorRoleId)),
                Sender = objSender == null ? null : new AddMessageSenderContract
                {
                    RoleId = Guid.TryParse(objSender.RoleId, out var srid) ? srid : null,
                    Text = string.IsNullOrEmpty(objSender.RoleId) ? objSender.Text : null,
                },
                ShouldBeSent = true                
            };
            return form;
        }

        /// <summary>
        /// Collects one message with its resolved sender and receiver and, once sent, the id
        /// assigned by the server; instances are cached under the "MessageAggregateState" key
        /// segment.
        /// </summary>
        public sealed record MessageAggregateState
        {
            public string MessageId { get; set; }
            public EMessageProcessingState ProcessingState { get; set; }
            /// <summary>
            /// The id returned by the CX5 server, used as the owning message id of saved
            /// attachments.
            /// </summary>
            public string MessageIdNew { get; set; }
            public Data Message { get; set; }
            public Data Sender { get; set; }
            public Data Receiver { get; set; }
            public List<Data> PendingAttachments { get; set; }
        }

        /// <summary>
        /// Shape of the JSON body read from a successful CX5 response; only Id is used by
        /// ProcessData.
        /// </summary>
        public sealed record CxResult
        {
            public bool Success { get; set; }
            public string Id { get; set; }
        }
        public class ObjReceiver
        {
            /// <summary>
            /// Copies each entry of the record's field dictionary whose key exactly matches a
            /// property name and whose value is a JsonElement; other keys and non-JsonElement
            /// values are ignored.
            /// </summary>
            public static ObjReceiver CreateFromData(Data data)
            {
                var objReceiver = new ObjReceiver();
                foreach (var kvp in data.data)
                {
                    var property = typeof(ObjReceiver).GetProperty(kvp.Key);
                    if (property != null)
                    {
                        if (kvp.Value is JsonElement jsonElement)
                        {
                            // System.Text.Json does not coerce by default, so a JSON number for a
                            // string property or a JSON null for an int property throws here.
                            property.SetValue(objReceiver, JsonSerializer.Deserialize(jsonElement, property.PropertyType));
                        }
                    }
                }
                return objReceiver;
            }
            // internals
            public string DateCreated { get; set; }
            public string DateModified { get; set; }
            public string SiteId { get; set; }
            public string Text { get; set; }
            public int IsEmail { get; set; }
            public int IsCC { get; set; }
            public string RoleId { get; set; }
            public string DepartmentStationId { get; set; }
            public string MissionResourceId { get; set; }
            public string ReceiverGroupId { get; set; }
            public string OrganogramAreaId { get; set; }
            public string DateInsertedInDatabase { get; set; }
            public string DateUpdatedInDatabase { get; set; }
            public string MissionId { get; set; }
        }

        public class ObjSender
        {
            /// <summary>
            /// Same reflection copy as ObjReceiver, against the sender's property set.
            /// </summary>
            public static ObjSender CreateFromData(Data data)
            {
                var objSender = new ObjSender();
                foreach (var kvp in data.data)
                {
                    var property = typeof(ObjSender).GetProperty(kvp.Key);
                    if (property != null)
                    {
                        if (kvp.Value is JsonElement jsonElement)
                        {
                            property.SetValue(objSender, JsonSerializer.Deserialize(jsonElement, property.PropertyType));
                        }
                    }
                }
                return objSender;
            }
            // internals
            public string DateCreated { get; set; }
            public string DateModified { get; set; }
            public string SiteId { get; set; }
            public string Text { get; set; }
            public string RoleId { get; set; }
            public string DepartmentStationId { get; set; }
            public string DateInsertedInDatabase { get; set; }
            public string DateUpdatedInDatabase { get; set; }
            public string MissionId { get; set; }
        }

        public class ObjMessage
        {
            /// <summary>
            /// Same reflection copy as the other record types; numeric fields such as Category stay
            /// 0 when the key is missing.
            /// </summary>
            public static ObjMessage CreateFromData(Data data)
            {
                var objMessage = new ObjMessage();
                foreach (var kvp in data.data)
                {
                    var property = typeof(ObjMessage).GetProperty(kvp.Key);
                    if (property != null)
                    {
                        if (kvp.Value is JsonElement jsonElement)
                        {
                            property.SetValue(objMessage, JsonSerializer.Deserialize(jsonElement, property.PropertyType));
                        }
                    }
                }
                return objMessage;
            }
            public string DateCreated { get; set; }
            public string DateModified { get; set; }
            public string SiteId { get; set; }
            public int Status { get; set; }
            public int Priority { get; set; }
            public int Category { get; set; }
            /// <summary>
            /// Nullable, so a missing or JSON-null Direction stays null instead of becoming 0.
            /// </summary>
            public int? Direction { get; set; }
            public int TransportWay { get; set; }
            public int Accuracy { get; set; }
            public string Text { get; set; }
            public int ViewStatus { get; set; }
            public string DateSent { get; set; }
            public int ReminderViewStatus { get; set; }
            public int IsVisibleOnMap { get; set; }
            public double MarkerRotationAngle { get; set; }
            public string LocalNumber { get; set; }
            public int IsPressRelease { get; set; }
            public int IsSituationReport { get; set; }
            public int IsNewsMessage { get; set; }
            public int IsNote { get; set; }
            public string MessageGroupKey { get; set; }
            public string SenderId { get; set; }
            public string ReceiverId { get; set; }
            public string MissionId { get; set; }
            public string MessageTypeId { get; set; }
            public string DateInsertedInDatabase { get; set; }
            public string DateUpdatedInDatabase { get; set; }
            public int CreatedBy { get; set; }
            public string CreatorRoleId { get; set; }
            public string CreatorUserId { get; set; }
            public string CreatorDepartmentStationId { get; set; }
            public string MapAddress { get; set; }
            public double? MapLatitude { get; set; }
            public double? MapLongitude { get; set; }
            /// <summary>
            /// Kept as a string and turned into a Guid by MapData; status-update messages require
            /// it to be present.
            /// </summary>
            public string ParentMessageId { get; set; }
        }
    }
}
