/*
 * Search request for landmark object history: an optional id plus a filter that is never null
 * after construction.
 */
using System;

namespace DomainServices.Services.ObjectManagement.History
{
    public class LandmarkObjectHistorySearchContract
    {
        public Guid? Id { get; set; }
        public LandmarkObjectHistoryFilter Filters { get; set; }

        public LandmarkObjectHistorySearchContract()
        {
            // Filters starts out empty, so callers can set its properties without a null check.
            Filters = new LandmarkObjectHistoryFilter();
        }
    }
}
