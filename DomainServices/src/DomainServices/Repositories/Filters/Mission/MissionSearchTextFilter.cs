/*
 * Narrows a mission query to rows with a text field that contains the search text, optionally also
 * matching through child missions. It applies only when a search text is present. It adds one
 * Where clause whose OR chain the query provider translates.
 */
using System;
using System.Linq;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission
{
    public class MissionSearchTextFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
    {
        /// <summary>
        /// Returns false for null or empty text. With an empty string, Contains would be true for
        /// every non-null field, so the filter would select nearly everything.
        /// </summary>
        protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
        {
            return !String.IsNullOrEmpty(searchContract.SearchText);
        }

        protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet,
            GetMissionSearchContract searchContract)
        {
            // A mission matches if any one field contains the text. StartDate's year and YearId
            // are compared as strings, so the text 202 matches year 2024 and any YearId containing
            // those digits. CreatorUser.Name is reached through a navigation property. Child
            // missions are searched over the same fields only when IsMultiMissionActive is true,
            // in which case a parent also matches through any matching child.
            return entitySet.Where(x =>
                    x.StartDate.Year.ToString().Contains(searchContract.SearchText) ||
                    x.YearId.ToString().Contains(searchContract.SearchText) ||
                    x.DispatchNumber.Contains(searchContract.SearchText) ||
                    x.AlarmKeyword.Contains(searchContract.SearchText) ||
                    x.AlarmDefinition.Contains(searchContract.SearchText) ||
                    x.AlarmDetail.Contains(searchContract.SearchText) ||
                    x.CreatorUser.Name.Contains(searchContract.SearchText) ||
                    x.City.Contains(searchContract.SearchText) ||
                    x.Street.Contains(searchContract.SearchText) ||
                    x.AdditionalInformation.Contains(searchContract.SearchText) ||
                    x.Country.Contains(searchContract.SearchText) ||
                    x.MapAddress.Contains(searchContract.SearchText) ||
                    (searchContract.IsMultiMissionActive && x.ChildMissions.Any(cm => 
                        cm.StartDate.Year.ToString().Contains(searchContract.SearchText) ||
                        cm.YearId.ToString().Contains(searchContract.SearchText) ||
                        cm.DispatchNumber.Contains(searchContract.SearchText) ||
                        cm.AlarmKeyword.Contains(searchContract.SearchText) ||
                        cm.AlarmDefinition.Contains(searchContract.SearchText) ||
                        cm.AlarmDetail.Contains(searchContract.SearchText) ||
                        cm.CreatorUser.Name.Contains(searchContract.SearchText) ||
                        cm.City.Contains(searchContract.SearchText) ||
                        cm.Street.Contains(searchContract.SearchText) ||
                        cm.AdditionalInformation.Contains(searchContract.SearchText) ||
                        cm.Country.Contains(searchContract.SearchText) ||
                        cm.MapAddress.Contains(searchContract.SearchText) ))
            );
        }
    }
}
