/*
 * Pairs a HistoryInformation text with a DateModified timestamp for history saving.
 */
using System;

namespace Common.Entities.Interfaces
{
    public interface IHistorySavable
    {
        string HistoryInformation { get; set; }
        public DateTime DateModified { get; set; }
    }
}
