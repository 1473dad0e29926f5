/*
 * Narrows a landmark object query to objects whose abbreviation is one of the requested
 * abbreviations. When Filters or the list is null or empty, the filter reports that it cannot
 * apply, so an empty list leaves the query unchanged instead of matching nothing.
 */
using System;
using System.Linq;
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement
{
    public class LandmarkObjectAbbreviationFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
    {
        protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract) =>
            searchContract.Filters?.Abbreviations?.Any() == true;

        protected override IQueryable<LandmarkObject> ApplyInternal(
            IQueryable<LandmarkObject> entitySet,
            GetLandmarkObjectSearchContract searchContract) =>
            entitySet.Where(m =>
                searchContract.Filters.Abbreviations.Contains(m.Abbreviation));
    }
}
