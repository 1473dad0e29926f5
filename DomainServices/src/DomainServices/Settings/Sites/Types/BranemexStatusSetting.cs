/*
 * Holds a Branemex status snapshot. Every member has a default, so a new instance has no null
 * members.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using MiviZo.RestApi.Contracts.Branemex;

namespace DomainServices.Settings.Sites.Types
{
    public class BranemexStatusSetting
    {
        /// <summary>
        /// A fresh snapshot reads as Stopped, with MinValue times and empty strings.
        /// </summary>
        public BranemexStatusEnum BranemexStatusEnum { get; set; } = BranemexStatusEnum.Stopped;

        public DateTime Time { get; set; } = DateTime.MinValue;

        public string BranemexIdentifier { get; set; } = string.Empty;

        public string BranemexVersion { get; set; } = string.Empty;

        public DateTime UpdateDate { get; set; } = DateTime.MinValue;

        public List<AgentStatusDto> ActiveAgentStatus { get; set; } = new();
    }
}
