/*
 * Keeps landmark objects whose ObjectId equals one of the requested ids. The filter is not
 * applicable when the id list is missing or empty.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement;

public class LandmarkObjectIdsFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract)
    {
        return searchContract.Filters?.ObjectIds?.Any() == true;
    }

    protected override IQueryable<LandmarkObject> ApplyInternal(IQueryable<LandmarkObject> entitySet,
        GetLandmarkObjectSearchContract searchContract)
    {
        return entitySet.Where(m => searchContract.Filters.ObjectIds.Contains(m.ObjectId));
    }

    #endregion
}
