/*
 * Map note sent within a mission, with text, note type, optional sender role and department, and a
 * message group key.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps.MapNotes
{
    public class SendMapNoteContract
    {
        public Guid MissionId { get; set; }
        public string Text { get; set; }
        public MapNoteTypeEnum MapNoteType { get; set; }
        public Guid? SenderRoleId { get; set; }
        public Guid? SenderDepartmentId { get; set; }

        public Guid MessageGroupKey {  get; set; }
    }
}
