/*
 * Row for one message shown in a mission view, with sender, receiver, time, type and icon.
 */
using System;

namespace DomainServices.Dto.Mission.Resources
{
    public class MissionRelatedMessageDto
    {
        public string Mission { get; set; }
        public string Text { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public DateTime DateSent { get; set; }
        public string Type { get; set; }
        public string Icon { get; set; }
        public bool IsParentMission { get; set; }
    }
}
