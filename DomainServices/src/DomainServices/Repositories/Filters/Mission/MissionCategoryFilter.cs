/*
 * Keeps missions whose category is among the requested categories, or, in multi-mission search,
 * missions with a child whose category is requested. When the Els category is requested, it also
 * admits missions of the Mission category that have a takeover date. Each alternative goes into a
 * list, and PredicateBuilder.Or joins them into one Where clause.
 */
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission
{
    public class MissionCategoryFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
    {
        #region Protected Methods

        protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
        {
            // Only checks that the category list exists, so an empty list still counts as
            // applicable.
            return searchContract.Filters?.MissionCategory != null;
        }

        private Expression<Func<DomainModel.Entitites.Mission, bool>> CreateElsPredicate()
        {
            return m => m.MissionCategory == MissionCategoryEnum.Mission
                        && m.TakeoverDate != null;
        }

        private Expression<Func<DomainModel.Entitites.Mission, bool>> CreateMissionCategoryPredicate(bool isMultiMissionActive = false)
        {
            // Reads the searchContract field stored by IsAppliable, not the argument given to
            // ApplyInternal, so IsAppliable must run first on this instance.
            return m => searchContract.Filters.MissionCategory.Contains(m.MissionCategory) ||
                        (isMultiMissionActive && m.ChildMissions.Any(cm => searchContract.Filters.MissionCategory.Contains(cm.MissionCategory)));
        }

        protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet, GetMissionSearchContract searchContract)
        {
            var orBuilders = new List<Expression<Func<DomainModel.Entitites.Mission, bool>>>();
            orBuilders.Add(CreateMissionCategoryPredicate(searchContract.IsMultiMissionActive));

            // Because the categories of missions are 
            // - ATS #1, ELS-Non-ATS #2 and ELS-With-ATS #4;
            // the important check here is the missions that we want to show in the upper-category "ELS" (i.e. checkbox) should have a TakeOverDate.
            if (searchContract.Filters.MissionCategory.Contains(MissionCategoryEnum.Els))
                orBuilders.Add(CreateElsPredicate());
            // Example: a request that contains Els gives two alternatives. A Mission-category row
            // with a takeover date then matches even when Mission itself was not requested.
            var missionCategory = PredicateBuilder.Or(orBuilders);
            return entitySet.Where(missionCategory);
        }

        #endregion
    }
}
