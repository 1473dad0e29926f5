/*
 * Shapes a landmark object's change history for display: the result names the object and gives an
 * optional date, and each of its Items pairs an entity type and a date with a list of history
 * entries.
 */
using Common.Enums;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.ObjectManagement.History
{
    public class LandmarkObjectHistoryResultContract
    {
        public Guid LandmarkObjectId { get; set; }

        public string LandmarkObjectName { get; set; }

        public DateTime? LandmarkDate { get; set; }

        public List<LandmarkObjectHistoryResultItemContract> Items { get; set; }
    }

    public class LandmarkObjectHistoryResultItemContract
    {
        public List<LandmarkObjectHistoryContract> LandmarkObjectTypeItems { get; set; }

        public EnumContract<LoggableHistoryEntityEnum> LandmarkObjectType { get; set; }

        public DateTime LandmarkDate { get; set; }
    }
}
