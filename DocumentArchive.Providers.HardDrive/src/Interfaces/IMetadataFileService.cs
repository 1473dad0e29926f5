/*
 * Repository contract for one node type: existence check, queryable reads with optional includes
 * named by string, predicate filtering, lookup by Guid, asynchronous add that returns the id and
 * may take one, plus update and deletes.
 */
using System.Linq.Expressions;

namespace DocumentArchive.Providers.HardDrive.Interfaces;

internal interface IMetadataFileService<TNode>
{
    bool Exists(Guid id);

    IQueryable<TNode> GetAll();
    IQueryable<TNode> GetAll(params string[] paramsToInclude);
    IQueryable<TNode> GetMany(Expression<Func<TNode, bool>> function);
    TNode GetSingleById(Guid id);
    TNode GetSingleById(Guid id, params string[] paramsToInclude);

    Task<Guid> Add(TNode node, Guid? id = null);
    void Update(TNode node);
    void Delete(TNode node);
    void DeleteRange(IEnumerable<TNode> nodeList);
}
