/*
 * Filter values for searching landmark object history: a date range plus optional tab, section and
 * creator lists, all nullable.
 */
using Common.Enums;
using System;
using System.Collections.Generic;

namespace DomainServices.Services.ObjectManagement.History
{
    public class LandmarkObjectHistoryFilter
    {
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public IEnumerable<LoggableHistoryEntityEnum>? Tabs { get; set; }
        public IEnumerable<string>? Sections { get; set; }
        public IEnumerable<string>? Creators { get; set; }
    }
}
