/*
 * Keeps landmark objects whose LandmarkObjectTypeId is in the requested type list. The filter is
 * not applicable when that list is missing or empty.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement;

public class LandmarkObjectTypesFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract)
    {
        return searchContract.Filters?.LandmarkObjectTypes?.Any() == true;
    }

    protected override IQueryable<LandmarkObject> ApplyInternal(IQueryable<LandmarkObject> entitySet,
        GetLandmarkObjectSearchContract searchContract)
    {
        return entitySet.Where(m => searchContract.Filters.LandmarkObjectTypes.Contains(m.LandmarkObjectTypeId));
    }

    #endregion
}
