/*
 * Runs a free-text search over landmark objects. A row is kept when the search text occurs within
 * its abbreviation, name, street, city or post code, or within the first or last name of any of
 * its contacts. A null or empty search text makes the filter not applicable.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Repositories.Filters;

namespace DomainServices.Repositories.ObjectManagement;

public class LandmarkObjectSearchTextFilter : EntityFilter<GetLandmarkObjectSearchContract, LandmarkObject>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetLandmarkObjectSearchContract searchContract)
    {
        return !string.IsNullOrEmpty(searchContract.SearchText);
    }

    protected override IQueryable<LandmarkObject> ApplyInternal(IQueryable<LandmarkObject> entitySet,
        GetLandmarkObjectSearchContract searchContract)
    {
        var search = searchContract.SearchText;
        // String Contains is a substring test here, unlike the list Contains used by the other
        // filters.
        return entitySet.Where(m =>
            m.Abbreviation.Contains(search) ||
            m.Name.Contains(search) ||
            m.StreetAndNumberOrPoi.Contains(search) ||
            m.City.Contains(search) ||
            m.PostCode.Contains(search) ||
            m.LandmarkObjectContacts.Any(x =>
                x.FirstName.Contains(searchContract.SearchText) || x.LastName.Contains(searchContract.SearchText))
        );
    }

    #endregion
}
