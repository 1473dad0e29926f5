/*
 * Generic repository over the node dictionary that IFileService holds for one node type. Reads
 * query that dictionary in memory; writes go to the file service, while file bytes are written to
 * or deleted from a file in the storage folder named by the node id. Unpersisted navigation
 * properties are filled on request by setting them in place on the stored nodes.
 */
using System.Linq.Expressions;
using System.Reflection;
using DocumentArchive.Providers.HardDrive.Interfaces;
using DocumentArchive.Providers.HardDrive.Models;


namespace DocumentArchive.Providers.HardDrive.Services;


internal class MetadataFileService<TNode> : IMetadataFileService<TNode>
    where TNode : Node
{
    private readonly IFileService fileService;

    /// <summary>
    /// Evaluated on each access, so every read uses the file service's current dictionary for
    /// TNode.
    /// </summary>
    private IDictionary<Guid, TNode> nodeDictionary => fileService.GetDictionary<TNode>();


    public MetadataFileService(IFileService fileService)
    {
        this.fileService = fileService;
    }


    public bool Exists(Guid id)
    {
        return nodeDictionary.Keys.Contains(id);
    }


    public async Task<Guid> Add(TNode node, Guid? id = null)
    {
        // An explicit id wins; otherwise a nonempty node.Id is kept, so Add(node) with Id equal to
        // Guid.Empty assigns a fresh Guid.
        var nodeId = id ??
                     (node.Id == Guid.Empty ? Guid.NewGuid() : node.Id);
        node.Id = nodeId;

        // File content is written to its own file; the node itself goes into the metadata.
        if (node is FileNode fileNode)
        {
            // Bytes are written before the metadata entry is added, so if writing throws, no entry
            // is created.
            await SaveFileOnDisk(node.Id.ToString(), fileNode.Content);
        }

        fileService.AddItem(node.Id, node);

        return node.Id;
    }


    public IQueryable<TNode> GetAll()
    {
        return nodeDictionary.Values.AsQueryable();
    }


    public IQueryable<TNode> GetAll(params string[] paramsToInclude)
    {
        // A name is applied only if the runtime type of the first stored node has a public
        // property with that name; an empty dictionary skips every name.
        foreach (var param in paramsToInclude)
        {
            var checkIfParamExists =
                nodeDictionary.Values.FirstOrDefault()
                    ?.GetType()
                    .GetProperties()
                ?.Any(p => p.Name == param) ?? false;
            
            if (checkIfParamExists) IncludeProperParameters(param);
        }

        return nodeDictionary.Values.AsQueryable();
    }


    public IQueryable<TNode> GetMany(Expression<Func<TNode, bool>> function)
    {
        // The expression is compiled and run in memory against the dictionary values rather than
        // translated.
        return nodeDictionary.Values.Where(function.Compile())
            .AsQueryable();
    }


    public TNode? GetSingleById(Guid id)
    {
        return nodeDictionary.Values.SingleOrDefault(n => n.Id == id);
    }


    public TNode? GetSingleById(Guid id, params string[] paramsToInclude)
    {
        // Includes run over all nodes of the type before the single match is picked.
        return GetAll(paramsToInclude)
            .SingleOrDefault(n => n.Id == id);
    }
    


    public void Update(TNode node)
    {
        fileService.UpdateItem(node);
    }

    public void Delete(TNode node)
    {
        fileService.DeleteItem(node.Id);

        if (node is FileNode)
        {
            DeleteFileFromDisk(node.Id.ToString());
        }
    }

    public void DeleteRange(IEnumerable<TNode> nodeList)
    {
        foreach (var node in nodeList)
        {
            Delete(node);
        }
    }


    private async Task SaveFileOnDisk(string filename, byte[] fileContent)
    {
        var fileStoragePath = fileService.GetFileStoragePath();

		await using var file = File.Create(Path.Combine(fileStoragePath, filename));
		await file.WriteAsync(fileContent);
    }

    public void DeleteFileFromDisk(string filename)
    {
        // Deletion runs on a thread-pool task that is not awaited, so the file may still exist
        // when Delete returns.
        Task.Run(() =>
        {
            var fileStoragePath = fileService.GetFileStoragePath();
            var fileFullPath = Path.Combine(fileStoragePath, filename);

            if (File.Exists(fileFullPath))
            {
                File.Delete(fileFullPath);
            }
        });
    }


    private IQueryable<TNode> IncludeSubdirectories()
    {
        var directoryNodes = nodeDictionary.Values;

        foreach (var directory in directoryNodes)
        {
            // Reflection sets Subdirectories only when the node's runtime type has that property,
            // so file nodes are left unchanged; children are matched by ParentDirectoryNodeId.
            directory.GetType().GetProperty("Subdirectories")?.SetValue(directory, directoryNodes
                .Where(f => f.ParentDirectoryNodeId == directory.Id)
                .ToList()
            );
        }

        return directoryNodes.AsQueryable();
    }

    private IQueryable<TNode> IncludeParentDirectoryNode()
    {
        var allNodes = nodeDictionary.Values;
        var directoryNodes = fileService.GetDictionary<DirectoryNode>().Values;

        foreach (var node in allNodes)
        {
            // Each parent reference is resolved from the DirectoryNode dictionary by id; a null
            // parent id matches nothing and leaves the reference null.
            node.ParentDirectoryNode = directoryNodes.SingleOrDefault(f =>
            {
                return f.Id == node.ParentDirectoryNodeId;
            });
        }

        return allNodes.AsQueryable();
    }

    private IQueryable<TNode> IncludeFiles()
    {
        var directoryNodes = nodeDictionary.Values;
        var allFiles = fileService.GetDictionary<FileNode>().Values;

        foreach (var directory in directoryNodes)
        {
            // Same pattern as subdirectories, but children are drawn from the FileNode dictionary.
            directory.GetType().GetProperty("Files")?.SetValue(directory, allFiles
                .Where(f => f.ParentDirectoryNodeId == directory.Id)
                .ToList()
            );
        }

        return directoryNodes.AsQueryable();
    }

    private IQueryable<TNode> IncludeFileContent()
    {
        var fileNodes = nodeDictionary.Values;

        foreach (var fileNode in fileNodes)
        {
            var contentProp = fileNode.GetType().GetProperty("Content");
            // Bytes are loaded for every file node of the type, not only those the caller later
            // selects.
            contentProp.SetValue(fileNode, GetFileContent(fileNode.Id));
        }

        return fileNodes.AsQueryable();
    }


    private byte[] GetFileContent(Guid id)
    {
        var fileStoragePath = fileService.GetFileStoragePath();
        var filePath = Path.Combine(fileService.GetFileStoragePath(), id.ToString());

        // A missing content file yields an empty array rather than an exception.
        if (File.Exists(filePath))
        {
            return File.ReadAllBytes(filePath);
        }
        else
        {
            return [];
        }
    }


    /// <summary>
    /// Maps a property name to its loader; nameof ties the names to the model properties, and
    /// unknown names fall back to GetAll.
    /// </summary>
    private IQueryable<TNode> IncludeProperParameters(string param) => param switch
    {
        nameof(DirectoryNode.Subdirectories) => IncludeSubdirectories(),
        nameof(DirectoryNode.ParentDirectoryNode) => IncludeParentDirectoryNode(),
        nameof(DirectoryNode.Files) => IncludeFiles(),
        nameof(FileNode.Content) => IncludeFileContent(),
        _ => GetAll()
    };
}
