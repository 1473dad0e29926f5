/*
 * Records one change to a mission: which field, the value as text, when it changed, and the
 * mission's internal and external ids.
 */
using MiviZo.RestApi.Contracts.Base;
using Common.Enums.EntityEnums;
using System;

namespace MiviZo.RestApi.Contracts.Mission
{
    public class MissionHistoryRestApiContract : BaseRestApiContract
    {
        public Guid MissionId { get; set; }
        public MissionFieldEnum MissionField { get; set; }
        public string Value { get; set; }
        public DateTime DateModified { get; set; }
        public string MissionExternalId { get; set; }
    }
}
