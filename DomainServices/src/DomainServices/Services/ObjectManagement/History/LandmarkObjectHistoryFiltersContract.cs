/*
 * Filter options for landmark object history, holding lists of creators, tabs and sections that go
 * with an optional object id.
 */
using Common.Enums;
using System;
using System.Collections.Generic;

namespace DomainServices.Services.ObjectManagement.History
{
    public class LandmarkObjectHistoryFiltersContract
    {
        public Guid? Id { get; set; }
        public List<string>? Creators { get; set; }
        public List<EnumContract<LoggableHistoryEntityEnum>>? Tabs { get; set; }
        public List<LandmarkObjectHistorySectionContract>? Sections { get; set; }
    }
}
