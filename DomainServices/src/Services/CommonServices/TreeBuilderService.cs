/*
 * Turns a flat list of items with parent ids into an ordered tree. It also moves or reorders nodes
 * by rewriting ParentId and Order on entities and saving them through a repository. Build creates
 * the tree recursively through GetChildren, calling the injected creator for each item.
 * ChangeOrder works out the target parent, calls ChangeParent with a freshly built tree of all
 * nodes, then reinserts the node among the loaded children and saves again. ChangeParent uses the
 * tree to check whether the new parent lies under the moved node, and the Reorder helpers renumber
 * Order from zero.
 */
using Common.Interfaces;
using DomainServices.Contracts.Administration.DepartmentsStations;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;

namespace Services.CommonServices;

public partial class TreeBuilderService<From, To> : ITreeBuilderService<From, To>
    where From : IItemWithParent
    where To : IItemWithChildren<To>, IOrderedEntity
{
    /// <summary>
    /// Converts each source item into a tree node; used only while building children.
    /// </summary>
    private readonly IObjectCreatorService<From, To> objectCreatorService;

    public TreeBuilderService(IObjectCreatorService<From, To> objectCreatorService)
    {
        this.objectCreatorService = objectCreatorService;
    }

    public List<To> Build(List<From> items)
    {
        return GetChildren(items, true, null);
    }

    public async Task ChangeParent<TEntity>(List<TEntity> existingEntities, Guid nodeIdToSwap, Guid? newNodeId,
        IRepository<TEntity> repository, List<To> currentNodeTree, int newOrder = 0, DateTime? dateModified = null)
        where TEntity : class, IEntity, IOrderedEntity, IItemWithParent
    {
        var currentParent = existingEntities.FirstOrDefault(q => ((IEntity)q).Id == nodeIdToSwap);
        if (currentParent == null)
        {
            throw new InvalidOperationException("node not found");
        }

        // Taken before ParentId changes, this holds the moved node's old siblings, the node itself
        // and the new parent's current children; all of them get renumbered and saved.
        var nodesToUpdate = existingEntities.Where(q => q.ParentId == currentParent.ParentId || q.ParentId == newNodeId).ToList();
        var node = GetNodeFromTree(currentNodeTree, nodeIdToSwap);

        var previousParentId = currentParent.ParentId;

        // If the new parent is a descendant of the moved node, attaching would form a cycle, so
        // the moved node's direct children are first lifted up to its previous parent.
        var newParentInsideNode = GetNodeFromTree(node.Children, newNodeId.GetValueOrDefault());
        if (newParentInsideNode != null)
        {
            foreach (var child in node.Children)
            {
                var childToGetCorrectParent = existingEntities.First(q => ((IEntity)q).Id == child.Id);
                childToGetCorrectParent.ParentId = previousParentId;
                nodesToUpdate.Add(childToGetCorrectParent);
            }
        }

        // Must happen before the groups below are filtered, so that the moved node leaves the old
        // sibling group and joins the new one.
        currentParent.ParentId = newNodeId;

        // Closes the gap left among the old parent's children, e.g. orders 0,2,3 become 0,1,2.
        Reorder(nodesToUpdate.Where(d => d.ParentId == previousParentId).OrderBy(d => d.Order).ToList());
        var newParent = nodesToUpdate.Where(d => d.ParentId == newNodeId).OrderBy(d => d.Order).ToList();

        Reorder(newParent, currentParent, newOrder);

        await repository.UpdateRangeAsync(nodesToUpdate);
    }

    private static void Reorder<TEntity>(IEnumerable<TEntity> nodesToReorder)
        where TEntity : class, IEntity, IOrderedEntity
    {
        var i = 0;
        foreach (var nodeToReorder in nodesToReorder)
        {
            nodeToReorder.Order = i++;
        }
    }

    private static void Reorder<TEntity>(List<TEntity> nodesToReorder, TEntity nodeToReorder, int newOrder)
        where TEntity : class, IEntity, IOrderedEntity
    {
        // A negative newOrder skips the swap and only renumbers by current Order. The move is a
        // swap, not a shift: for [A,B,M] and newOrder 0 the list becomes [M,B,A], giving M 0, B 1,
        // A 2. A newOrder past the end of the list makes the indexer throw.
        if (newOrder >= 0)
        {
            var movedElementOriginalIndex = nodesToReorder.FindIndex(d => d.Id == nodeToReorder.Id);
            var movedElementOriginalData = nodesToReorder[newOrder];
            nodesToReorder[newOrder] = nodeToReorder;
            nodesToReorder[movedElementOriginalIndex] = movedElementOriginalData;
        }

        Reorder(nodesToReorder);
    }

    public async Task ChangeOrder<TEntity>(TreeNodeOrderChangeContract contract, IRepository<TEntity> repository, List<TEntity> allNodes,
        DateTime? dateModified = null)
        where TEntity : class, IEntity, IOrderedEntity, IItemWithParent
    {
        var nodeWithNewOrder = await repository.GetSingleByIdAsync(contract.NodeId);
        var newSubNodeParentNode = await repository.GetMany(d => d.ParentId == contract.ParentId).OrderBy(d => d.Order).ToListAsync();
        // A ParentId equal to the node's own id means the node stays under its current parent; in
        // that case the node's children are moved up to that parent too.
        var targetParentId = contract.ParentId == contract.NodeId ? nodeWithNewOrder.ParentId : contract.ParentId;
        if (contract.ParentId == contract.NodeId)
        {
            foreach (var node in newSubNodeParentNode)
            {
                node.ParentId = nodeWithNewOrder.ParentId;
            }

            // newNodes is the same list as newSubNodeParentNode, so the siblings are appended to
            // the list that is reordered and saved below.
            var newNodes = newSubNodeParentNode;
            var nodesWithParentId = await repository
                .GetMany(d => d.ParentId == nodeWithNewOrder.ParentId).ToListAsync();
            newNodes.AddRange(nodesWithParentId);
        }

        // Build needs TEntity to be castable to From. ChangeParent saves its own changes before
        // the list below is reordered and saved again.
        await ChangeParent(allNodes, contract.NodeId, targetParentId, repository,
            Build(allNodes.Cast<From>().ToList()), contract.NewOrder);
        
        if(newSubNodeParentNode.Any(d => ((IEntity)d).Id == contract.NodeId))
            newSubNodeParentNode.Remove(nodeWithNewOrder);
        
        // Unlike ChangeParent's swap, Insert shifts later nodes down one place; a NewOrder above
        // the list count throws.
        newSubNodeParentNode.Insert(contract.NewOrder, nodeWithNewOrder);
        Reorder(newSubNodeParentNode);

        await repository.UpdateRangeAsync(newSubNodeParentNode);
    }

    /// <summary>
    /// Builds the nodes under parentId, each with its own subtree, in Order. On the top level an item
    /// whose parent is not among the items counts as a top-level node too.
    /// </summary>
    private List<To> GetChildren(List<From> items, bool isTopLevel, Guid? parentId)
    {
        // The set of all ids lets the top level also pick up items whose parent is absent from the
        // list.
        var ids = items.Select(i => i.Id).ToHashSet();
        return items
            .Where(i => i.ParentId == parentId || (isTopLevel && i.ParentId.HasValue && !ids.Contains(i.ParentId.Value)))
            .Select(i =>
            {
                var node = objectCreatorService.Create(i);
                node.Children = GetChildren(items, false, i.Id);
                return node;
            })
            .OrderBy(n => n.Order)
            .ToList();
    }

    /// <summary>
    /// Finds the node with the given id anywhere in the tree; default when there is none.
    /// </summary>
    private static To GetNodeFromTree(List<To> tree, Guid id)
    {
        // Searches depth-first, checking a parent before its children; a null Children list counts
        // as empty.
        foreach (var node in tree ?? new List<To>())
        {
            if (node.Id == id)
            {
                return node;
            }

            var found = GetNodeFromTree(node.Children, id);
            if (found != null)
            {
                return found;
            }
        }

        return default;
    }
}
