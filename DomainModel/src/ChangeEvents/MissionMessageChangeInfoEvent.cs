/*
 * Describes one change to a message: which message, mission and site it concerns, what action and
 * change type occurred, and which roles, stations or missions send and receive it. The base
 * constructor stamps CreateDate and the identity fields. The Message and PlannedMessage
 * constructors chain to it and copy whatever their source offers. Three subclasses extend it for a
 * new map location, assigned numbers and a generic new value, and each passes no related mission.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;

namespace DomainModel.ChangeEvents
{
	public class MissionMessageChangeInfoEvent : IMissionMessageChangeInfoEvent
	{
		public ActionTypeEnum ActionType { get; set; }
		public bool IsPlannedMessage { get; set; }
		public MessageChangeTypeEnum? ChangeType { get; set; }
		public MessageCategoryEnum MessageCategoryEnum { get; set; }
		public Guid MessageId { get; set; }
		public Guid? ParentMessageId { get; set; }
		public Guid MessageGroupKey { get; set; }
		public Guid? MessageReceiverRoleId { get; set; }
		public Guid? MessageReceiverDepartmentStationId { get; set; }
		public Guid? MessageReceiverMissionId { get; set; }
		public Guid? MessageSenderRoleId { get; set; }
		public Guid? MessageSenderDepartmentStationId { get; set; }
		public Guid? MessageSenderMissionId { get; set; }

		public Guid? MissionId { get; set; }
		/// <summary>
		/// This property is get-only, so only the constructor fixes it, and all three subclasses
		/// pass null.
		/// </summary>
		public Guid? RelatedMissionId { get; }
		public DateTime CreateDate { get; set; }
		public Guid SiteId { get; set; }
		public bool HasNewSenderOrReceiver { get; set; }
		public List<string> NewMessageSenders { get; set; } = new List<string>(); // IFF new sender
		public List<string> NewMessageReceivers { get; set; } = new List<string>(); // IFF new receiver


		public MissionMessageChangeInfoEvent(Guid messageId, Guid? missionId, Guid? relatedMissionId, Guid siteId, ActionTypeEnum actionType, MessageChangeTypeEnum? changeType, bool isPlannedMessage = false)
		{
			// The UTC time is stamped at construction and is not taken from the message.
			CreateDate = DateTime.UtcNow;
			MessageId = messageId;
			MissionId = missionId;
			ActionType = actionType;
			SiteId = siteId;
			ChangeType = changeType;
			IsPlannedMessage = isPlannedMessage;
			RelatedMissionId = relatedMissionId;
		}

		/// <summary>
		/// Copies routing data from the message. The sender and receiver fields stay null when the
		/// message has no Sender or Receiver object, because of the null-conditional reads.
		/// IsPlannedMessage stays false.
		/// </summary>
		public MissionMessageChangeInfoEvent(Guid messageId, Message message, ActionTypeEnum actionType, MessageChangeTypeEnum? changeType, List<string> newMessageSenders = null, List<string> newMessageReceivers = null) : this(messageId, message.MissionId, message.RelatedMissionId, message.SiteId, actionType, changeType)
		{
			ParentMessageId = message.ParentMessageId;
			MessageGroupKey = message.MessageGroupKey;
			MessageReceiverRoleId = message.Receiver?.RoleId;
			MessageReceiverDepartmentStationId = message.Receiver?.DepartmentStationId;
			MessageReceiverMissionId = message.Receiver?.MissionId;
			MessageSenderRoleId = message.Sender?.RoleId;
			MessageSenderDepartmentStationId = message.Sender?.DepartmentStationId;
			MessageSenderMissionId = message.Sender?.MissionId;
			MessageCategoryEnum = message.Category;
			// These assignments overwrite the empty-list defaults, so both lists are null when the
			// caller omits them.
			NewMessageReceivers = newMessageReceivers;
			NewMessageSenders = newMessageSenders;
		}

		/// <summary>
		/// Sets only the mission, the site and a true planned flag, so MessageGroupKey stays
		/// Guid.Empty, MessageCategoryEnum keeps its default and all routing fields stay null.
		/// </summary>
		public MissionMessageChangeInfoEvent(Guid messageId, PlannedMessage message, ActionTypeEnum actionType, MessageChangeTypeEnum? changeType) : this(messageId, message.MissionId, null, message.SiteId, actionType, changeType, true)
		{
		}
	}

	public class MissionMessageChangeLocationChangedInfoEvent : MissionMessageChangeInfoEvent
	{
		public string MapAddress { get; set; }
		public double? MapLongitude { get; set; }
		public double? MapLatitude { get; set; }

		/// <summary>
		/// The coordinates and address are stored as passed, so either coordinate may be null.
		/// </summary>
		public MissionMessageChangeLocationChangedInfoEvent(Guid messageId, Guid? missionId, Guid siteId, ActionTypeEnum actionType, MessageChangeTypeEnum? changeType, string mapAddress, double? mapLongitude, double? mapLatitude, bool isPlannedMessage = false) : base(messageId, missionId, null, siteId, actionType, changeType, isPlannedMessage)
		{
			MapAddress = mapAddress;
			MapLongitude = mapLongitude;
			MapLatitude = mapLatitude;
		}
	}

	public class MissionMessageChangeNumberAssignedInfoEvent : MissionMessageChangeInfoEvent
	{
		public string LocalNumber { get; set; }
		public string GlobalNumber { get; set; }

		public MissionMessageChangeNumberAssignedInfoEvent(Guid messageId, Guid? missionId, Guid siteId, ActionTypeEnum actionType, MessageChangeTypeEnum? changeType, string localNumber, string globalNumber, bool isPlannedMessage = false) : base(messageId, missionId, null, siteId, actionType, changeType, isPlannedMessage)
		{
			LocalNumber = localNumber;
			GlobalNumber = globalNumber;
		}
	}

	public class MissionMessageChangeValueChangedInfoEvent<T> : MissionMessageChangeInfoEvent
	{
		/// <summary>
		/// NewValue is typed object, so a value-type T is boxed. T only constrains the constructor
		/// argument and cannot be recovered from the property type.
		/// </summary>
		public object NewValue { get; set; }

		public MissionMessageChangeValueChangedInfoEvent(Guid messageId, Guid? missionId, Guid siteId, ActionTypeEnum actionType, MessageChangeTypeEnum? changeType, T newValue, bool isPlannedMessage = false) : base(messageId, missionId, null, siteId, actionType, changeType, isPlannedMessage)
		{
			NewValue = newValue;
		}
	}
}
