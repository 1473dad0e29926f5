/*
 * Turns a caller-built query of messages into a list of MessageDto rows in one database round
 * trip, placing sender, receiver, creator, type and mission data beside each message entity. The
 * caller decides which messages by filtering the query; the role id only sets each row's favourite
 * flag.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages.Querying;
using DomainServices.Interfaces.Messages.Querying;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Querying
{
    internal class MessageDtoLoadingService : IMessageDtoLoadingService
    {
        /// <summary>
        /// Awaits the query, so the caller's IQueryable must come from an EF Core context that is
        /// still open.
        /// </summary>
        public async Task<List<MessageDto>> Load(IQueryable<Message> messagesQuery, Guid? roleId)
        {
            // AsNoTracking keeps the returned Entity objects out of change tracking, so edits to
            // them are not saved through that context. The Any and Count checks are part of the
            // projection and run in the database, not after loading.
            return await messagesQuery
                .Include(n => n.ParentMessage)
                .AsNoTracking()
            .Select(x => new MessageDto
            {
                Entity = x,
                ReceiverRoleId = x.Receiver.RoleId,
                ReceiverDepartmentStationId = x.Receiver.DepartmentStationId,
                SenderRoleId = x.Sender.RoleId,
                SenderDepartmentStationId = x.Sender.DepartmentStationId,
                CreatorRoleId = x.CreatorRoleId,
                CreatorDepartmentStationId = x.CreatorDepartmentStationId,
                ReceiverText = x.Receiver.Text,
                SenderText = x.Sender == null ? null : x.Sender.Text,
                MessageTypeName = x.MessageType == null ? null : x.MessageType.Name,
                MessageSubTypeName = x.MessageSubType == null ? null : x.MessageSubType.Name,
                HasAttachments = x.Attachments != null && x.Attachments.Any(),
                IsFavourite = (x.FavouriteForRoles != null && x.FavouriteForRoles.Any(fav => fav.RoleId == roleId)),
                IsParentMission = (x.Mission != null && x.Mission.ChildMissions != null && x.Mission.ChildMissions.Count > 0),
                MissionId = x.MissionId,
                MissionYearId = x.Mission == null ? null : x.Mission.YearId,
                MissionStartDate = x.Mission == null ? null : x.Mission.StartDate,
                HasChildMessages = x.MessageHistory != null && x.MessageHistory.Count > 0,
                DispatchNumber = x.Mission.DispatchNumber
            }).ToListAsync();
        }
    }
}
