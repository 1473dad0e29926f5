/*
 * Keeps landmark objects that have at least one equipment entry whose special equipment id is in
 * the requested list. Objects with no equipment entries never match, and a missing or empty list
 * makes the filter not applicable.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement;

public class LandmarkObjectEquipmentFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract)
    {
        return searchContract.Filters?.Equipment?.Any() == true;
    }

    protected override IQueryable<LandmarkObject> ApplyInternal(IQueryable<LandmarkObject> entitySet,
        GetLandmarkObjectSearchContract searchContract)
    {
        return entitySet.Where(m =>
            m.LandmarkObjectEquipments.Any(e => searchContract.Filters.Equipment.Contains(e.SpecialEquipmentId)));
    }

    #endregion
}
