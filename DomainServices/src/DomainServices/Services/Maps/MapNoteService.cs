/*
 * Builds localized notice texts for crisis alarms, briefings and press conferences, and stores
 * each one as a map-note message for a mission. Each public Send method formats its text,
 * PrepareSendMapNoteContract adds the sender's role and department from the current user session
 * plus a new message group key, and SendMapNote writes the sender and the message in one database
 * transaction inside a shared synchronization scope. After the commit it publishes a map-note
 * event and returns the new message id.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel;
using DomainModel.Enums;
using DomainServices.Contracts.Maps.MapNotes;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Maps
{
	internal class MapNoteService : IMapNoteService
	{
		private readonly ILocalizationProvider localizationProvider;
		private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
		private readonly IUserSessionManager userSessionManager;
		private readonly IMessageSenderSubservice messageSenderSubservice;
		private readonly IMessageReceiverSubservice messageReceiverSubservice;
		private readonly IMessageCreationSubservice messageCreationSubservice;
		private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
		private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;

		public MapNoteService(
			ILocalizationProvider localizationProvider,
			IDataContextProvider<DataEntitiesContext> dataContextProvider,
			IUserSessionManager userSessionManager,
			IMessageSenderSubservice messageSenderSubservice,
			IMessageReceiverSubservice messageReceiverSubservice,
			IMessageCreationSubservice messageCreationSubservice,
			IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
			IMessageSynchronizationSubservice messageSynchronizationSubservice)
		{
			this.localizationProvider = localizationProvider;
			this.dataContextProvider = dataContextProvider;
			this.userSessionManager = userSessionManager;
			this.messageSenderSubservice = messageSenderSubservice;
			this.messageReceiverSubservice = messageReceiverSubservice;
			this.messageCreationSubservice = messageCreationSubservice;
			this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
			this.messageSynchronizationSubservice = messageSynchronizationSubservice;
		}
		public async Task<Guid> SendCrisisAlarmNote(Guid missionId, CrisisAlarmEnum alarmEnum, DateTime alarmDate)
		{
			var uiLanguage = localizationProvider.GetUiCulture();
			// Each alarm kind gets its own localized label, followed by a space and the alarm date
			// formatted in the UI culture; NoAlarm yields the revoked text, still with the date,
			// and any other value throws NotSupportedException before anything is stored.
			var text = alarmEnum switch
			{
				CrisisAlarmEnum.CrisisAlarm => localizationProvider.GetLocalizedValue("CrisisAlarmDialog_CrisisAlarm") + " " + alarmDate.ToCultureDateTimeString(uiLanguage, DateTimeFormattingOptionEnum.DateTime),
				CrisisAlarmEnum.PreCrisisAlarm => localizationProvider.GetLocalizedValue("CrisisAlarmDialog_PreCrisisAlarm") + " " + alarmDate.ToCultureDateTimeString(uiLanguage, DateTimeFormattingOptionEnum.DateTime),
				CrisisAlarmEnum.UnusualEvent => localizationProvider.GetLocalizedValue("CrisisAlarmDialog_UnusualEvent") + " " + alarmDate.ToCultureDateTimeString(uiLanguage, DateTimeFormattingOptionEnum.DateTime),
				CrisisAlarmEnum.NoAlarm => localizationProvider.GetLocalizedValue("CrisisAlarm_Revoked") + " " + alarmDate.ToCultureDateTimeString(uiLanguage, DateTimeFormattingOptionEnum.DateTime),
				_ => throw new NotSupportedException(alarmEnum.ToString()),
			};
			return await SendMapNote(await PrepareSendMapNoteContract(missionId, text, MapNoteTypeEnum.CrisisAlarm));
		}

		public async Task<Guid> SendBriefingNote(Guid missionId, DateTime? briefingTime)
		{
			var uiLanguage = localizationProvider.GetUiCulture();
			// A null briefingTime means the briefing was revoked, so only the revoked text is used
			// with no date; otherwise the set label, a space and the formatted time.
			var text = briefingTime == null
				? localizationProvider.GetLocalizedValue("BriefingAlarm_Revoked")
				: localizationProvider.GetLocalizedValue("BriefingAlarm_Set") + " " + briefingTime.Value.ToCultureDateTimeString(uiLanguage, DateTimeFormattingOptionEnum.DateTime);

			return await SendMapNote(await PrepareSendMapNoteContract(missionId, text, MapNoteTypeEnum.BriefingAlarm));
		}

		public async Task<Guid> SendPressConferenceNote(Guid missionId, string location, DateTime? conferenceTime)
		{
			var uiLanguage = localizationProvider.GetUiCulture();
			var text = conferenceTime == null
				? localizationProvider.GetLocalizedValue("PressConferenceAlarm_Revoked")
				: localizationProvider.GetLocalizedValue("PressConferenceAlarm_Set") + " " + conferenceTime.Value.ToCultureDateTimeString(uiLanguage, DateTimeFormattingOptionEnum.DateTime);

			// A non-blank location goes on its own line after the time text, so even a revoked
			// conference can carry a location; a null, empty or whitespace location adds nothing.
			text += location.IsNullOrWhiteSpace() ? string.Empty : Environment.NewLine + location;

			return await SendMapNote(await PrepareSendMapNoteContract(missionId, text, MapNoteTypeEnum.PressConferenceAlarm));
		}

		private async Task<SendMapNoteContract> PrepareSendMapNoteContract(Guid missionId, string text, MapNoteTypeEnum mapNoteType)
		{
			// Sender role and department always come from the current session, not from the
			// caller.
			var currentUser = await userSessionManager.GetCurrentUserSession();

			// Every note gets a fresh group key, so separate notes never share one.
			return new SendMapNoteContract()
			{
				MissionId = missionId,
				Text = text,
				MapNoteType = mapNoteType,
				SenderRoleId = currentUser.CurrentRoleId,
				SenderDepartmentId = currentUser.DepartmentStationId,
				MessageGroupKey = Guid.NewGuid(),
			};
		}

		/// <summary>
		/// Public, so callers may pass a contract built elsewhere with any sender role, department
		/// and group key.
		/// </summary>
		public async Task<Guid> SendMapNote(SendMapNoteContract sendMapNoteContract)
		{
			using (messageSynchronizationContextProvider.CreateSharedScope())
			{
				// Leaving this block without CommitAsync disposes the transaction uncommitted, so
				// a failure in sender or message creation stores neither of them.
				using (IDbContextTransaction scope = dataContextProvider.CreateTransactionScope())
				{
					var senderDto = new CreateMessageSenderDto
					{
						RoleId = sendMapNoteContract.SenderRoleId,
						DepartmentId = sendMapNoteContract.SenderDepartmentId,
					};
					// The sender record is created inside the same transaction as the message and
					// is committed together with it.
					MessageSenderDto sender = await messageSenderSubservice.CreateMessageSender(senderDto);
					var messageDto = new MessageDto()
					{
						MessageGroupKey = sendMapNoteContract.MessageGroupKey,
						Sender = sender,
						Text = sendMapNoteContract.Text,
						MissionId = sendMapNoteContract.MissionId,
					};
					var messageId = await messageCreationSubservice.CreateMessage(MessageCategoryEnum.MapNote, messageDto);
					// Commit comes before publishing, so an event is raised only for a stored
					// message; if publishing throws, the message stays committed and its id is not
					// returned.
					await scope.CommitAsync();

					// The event carries the contract rather than the new message id.
					await messageSynchronizationSubservice.PublishSendMapNoteEvent(sendMapNoteContract);
					return messageId;
				}
			}
		}
	}
}
