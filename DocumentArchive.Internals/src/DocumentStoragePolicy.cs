using DocumentArchive.Abstractions.Policies;
using DocumentArchive.Abstractions.Storage;

namespace DocumentArchive.Internals;

/// <summary>
/// Document storage policy base class.
/// </summary>
public abstract class DocumentStoragePolicy
    : IDocumentStoragePolicy
{
    /// <summary>
    /// Constraints are combined with AND, so a policy applies only when every registered site
    /// constraint returns true. An empty list places no restriction.
    /// </summary>
    private readonly List<Func<Guid, bool>> siteIdConstraints = [];
    private readonly List<Func<Guid, bool>> fileCategoryConstraints = [];

    /// <inheritdoc />
    public abstract Type DocumentStorageProviderType { get; }

    /// <inheritdoc />
    public virtual IDocumentStorageProviderServiceConfiguration? ServiceConfiguration { get; }

    /// <summary>
    /// Create resulting execution context.
    /// </summary>
    /// <param name="siteId">Site id.</param>
    /// <param name="siteCode">Site code.</param>
    /// <param name="fileCategory">File category.</param>
    public abstract IDocumentStorageExecutionContext ToStorageExecutionContext(Guid siteId, string siteCode, Guid fileCategory);

    /// <summary>
    /// Create resulting mission execution context.
    /// </summary>
    /// <param name="siteId">Site id.</param>
    /// <param name="siteCode">Site code.</param>
    public abstract IDocumentStorageExecutionContext ToMissionStorageExecutionContext(Guid siteId, string siteCode);

    /// <inheritdoc />
    public IDocumentStoragePolicy AddSiteIdConstraint(Func<Guid, bool> siteIdConstraint)
    {
        if (siteIdConstraint is null)
        {
            throw new ArgumentNullException(nameof(siteIdConstraint));
        }

        // Constraints accumulate. A second call narrows the policy further and never replaces the
        // earlier constraint.
        this.siteIdConstraints.Add(siteIdConstraint);

        // Returns the same instance so calls can be chained, for example
        // AddSiteIdConstraint(a).AddFileCategoryConstraint(b).
        return this;
    }

    /// <inheritdoc />
    public IDocumentStoragePolicy AddFileCategoryConstraint(Func<Guid, bool> fileCategoryConstraint)
    {
        if (fileCategoryConstraint is null)
        {
            throw new ArgumentNullException(nameof(fileCategoryConstraint));
        }

        this.fileCategoryConstraints.Add(fileCategoryConstraint);

        return this;
    }

    /// <inheritdoc />
    public virtual bool IsAppliable(Guid siteId, Guid fileCategory)
    {
        // All() returns true for an empty list, so a policy with no constraints applies to every
        // site and category. Evaluation stops at the first false result, so later predicates may
        // not run.
        return this.siteIdConstraints.All(c => c(siteId))
            && this.fileCategoryConstraints.All(c => c(fileCategory));
    }
}
