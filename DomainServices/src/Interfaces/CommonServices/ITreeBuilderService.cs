/*
 * Builds a tree of To nodes from flat From items that know their parent. It also moves or reorders
 * stored entities within that tree through a repository.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Interfaces;
using DomainServices.Contracts.Administration.DepartmentsStations;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;

namespace Interfaces.CommonServices
{
    public interface ITreeBuilderService<From, To>
        where From : IItemWithParent
        where To : IItemWithChildren<To>
    {
        List<To> Build(List<From> items);

        /// <summary>
        /// The entities must be ordered, parented entity classes stored in the given repository.
        /// newNodeId may be null, newOrder defaults to 0, and dateModified is optional.
        /// </summary>
        Task ChangeParent<TEntity>(
            List<TEntity> from,
            Guid nodeIdToSwap,
            Guid? newNodeId,
            IRepository<TEntity> repository,
            List<To> currentNodeTree,
            int newOrder = 0,
            DateTime? dateModified = null)
            where TEntity : class, IEntity, IOrderedEntity, IItemWithParent;

        /// <summary>
        /// Works on the full flat node list rather than the built tree, driven by an order-change
        /// contract.
        /// </summary>
        Task ChangeOrder<TEntity>(
            TreeNodeOrderChangeContract contract,
            IRepository<TEntity> repository,
            List<TEntity> allNodes,
            DateTime? dateModified = null)
            where TEntity : class, IEntity, IOrderedEntity, IItemWithParent;
    }
}
