/*
 * Filters missions by the state labels selected in the search contract. Each selected label among
 * Inactive, Deleted, ElsTakenOver and Active contributes one predicate. The predicates are
 * OR-combined into a single Where clause, so a mission passes if it fits any selected label.
 * Active is built as the negation of the other three and uses the same ELS category flag, which
 * keeps Active and ElsTakenOver complementary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Missions;
using Expression = System.Linq.Expressions.Expression;

namespace DomainServices.Repositories.Filters.Mission
{
    public partial class MissionStateFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
    {
        protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
        {
            // False when Filters or MissionState is null or empty.
            return searchContract.Filters?.MissionState?.Any() ?? false;
        }

        protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet,
            GetMissionSearchContract searchContract)
        {
            var missionStates = searchContract.Filters.MissionState;
            var predicates = new List<Expression<Func<DomainModel.Entitites.Mission, bool>>>();
            // Materializes the states once into an array, so the four Contains checks do not
            // re-enumerate a lazy sequence.
            var missionStateEnums = missionStates as MissionStateLabelEnum[] ?? missionStates.ToArray();
            if (missionStateEnums.Contains(MissionStateLabelEnum.Inactive))
                predicates.Add(CreatePredicateForInactive());
            if (missionStateEnums.Contains(MissionStateLabelEnum.Deleted))
                predicates.Add(CreatePredicateForDeleted());
            // The ELS flag is null when Filters or MissionCategory is null, and the ElsTakenOver
            // predicate treats that like false.
            if (missionStateEnums.Contains(MissionStateLabelEnum.ElsTakenOver))
                predicates.Add(CreatePredicateForElsTakenOver(searchContract.Filters?.MissionCategory?.Contains(MissionCategoryEnum.Els)));
            if (missionStateEnums.Contains(MissionStateLabelEnum.Active))
                predicates.Add(CreatePredicateForActive(searchContract));
            // Example: labels Deleted and Active give "DeleteDate set" OR ("not inactive" AND "not
            // deleted" AND "not ELS taken over"). Soft-deleted and active missions both pass.
            Expression<Func<DomainModel.Entitites.Mission, bool>> x = PredicateBuilder.Or(predicates);
            return entitySet.Where(x);
        }

        /// <summary>
        /// Inactive as in the state label: locked, or in one of the inactive mission states.
        /// </summary>
        private Expression<Func<DomainModel.Entitites.Mission, bool>> CreatePredicateForInactive()
        {
            return mission => mission.IsLocked || MissionStateEnumHelper.InactiveMissionStates.Contains(mission.MissionState);
        }

        private Expression<Func<DomainModel.Entitites.Mission, bool>> CreatePredicateForDeleted()
        {
            // A mission counts as deleted when DeleteDate has a value; the row itself still exists
            // and is queried.
            return mission => mission.DeleteDate.HasValue;
        }

        private Expression<Func<DomainModel.Entitites.Mission, bool>> CreatePredicateForElsTakenOver(bool? ElsIncluded)
        {
            // Without the ELS category, only the IsElsTakenover flag counts. With it,
            // Mission-category missions that have a TakeoverDate count as taken over too.
            if (!ElsIncluded.HasValue || !ElsIncluded.Value)
            {
                return mission => mission.IsElsTakenover;
            }

            return mission => mission.IsElsTakenover || (mission.MissionCategory == MissionCategoryEnum.Mission && mission.TakeoverDate != null);
        }

        private Expression<Func<DomainModel.Entitites.Mission, bool>> CreatePredicateForActive(GetMissionSearchContract searchContract)
        {
            // Starts from True and ANDs the three negations. So when ELS is in the category
            // filter, a Mission with a TakeoverDate is not active.
            var predicate = PredicateBuilder.True<DomainModel.Entitites.Mission>()
                .And(PredicateBuilder.Not(CreatePredicateForInactive()))
                .And(PredicateBuilder.Not(CreatePredicateForDeleted()));
            return predicate.And(PredicateBuilder.Not(CreatePredicateForElsTakenOver(searchContract.Filters?.MissionCategory?.Contains(MissionCategoryEnum.Els))));

        }
    }
}
