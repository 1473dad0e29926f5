/*
 * Keeps landmark objects whose object type's category id is in the requested category list. The
 * filter is not applicable when that list is missing or empty.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement;

public class LandmarkObjectCategoryFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract)
    {
        return searchContract.Filters?.Categories?.Any() == true;
    }

    protected override IQueryable<LandmarkObject> ApplyInternal(IQueryable<LandmarkObject> entitySet,
        GetLandmarkObjectSearchContract searchContract)
    {
        // Takes the value of the type's nullable CategoryId and compares it against the requested
        // list.
        return entitySet.Where(m => searchContract.Filters.Categories.Contains(m.LandmarkObjectType.CategoryId.Value));
    }

    #endregion
}
