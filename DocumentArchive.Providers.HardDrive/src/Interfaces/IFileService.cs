/*
 * Contract for a disposable node store, initialized asynchronously from a site path, exposing a
 * dictionary per node type keyed by Guid plus add, update and delete.
 */
using DocumentArchive.Providers.HardDrive.Models;

namespace DocumentArchive.Providers.HardDrive.Interfaces;

internal interface IFileService : IDisposable
{
    public Task Initialize(string sitePath);
    public string GetFileStoragePath();

    public IDictionary<Guid, TNode> GetDictionary<TNode>() where TNode : Node;
    public void AddItem<TNode>(Guid id, TNode item) where TNode : Node;
    public void DeleteItem(Guid id);
    public void UpdateItem<TNode>(TNode item) where TNode : Node;
}
