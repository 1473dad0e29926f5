/*
 * Maps the archive's directories, files, file contents, thumbnails and sites to SQL Server, and
 * ties each context instance to one site and one file category. The constructors set those two
 * values. The query filters in OnModelCreating read them, so reads return only matching rows. Each
 * SaveChanges overload first calls OnBeforeSaveChanges, which writes the values onto added or
 * modified rows and validates the entities. Unique indexes and delete rules keep names unique
 * within a parent directory, category and site.
 */
using System.ComponentModel.DataAnnotations;
using DocumentArchive.Providers.SqlServer.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DocumentArchive.Providers.SqlServer.DataAccess;

internal class DocumentArchiveEntitiesContext : DbContext
{
    private readonly string connectionString;
    /// <summary>
    /// The query filters read both values, and OnBeforeSaveChanges writes them onto added or
    /// modified rows; a constructor that omits them leaves them at their Guid defaults.
    /// </summary>
    private readonly Guid fileCategory;
    private readonly Guid siteId;

    public DbSet<DirectoryNode> Directories { get; set; }
    public DbSet<FileNode> Files { get; set; }
    public DbSet<FileThumbnail> FileThumbnails { get; set; }
    public DbSet<Site> Sites { get; set; }

    /// <summary>
    /// Leaves siteId and fileCategory at their defaults, so filters and saves use those default
    /// values.
    /// </summary>
    public DocumentArchiveEntitiesContext(string connectionString)
    {
        this.connectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
    }

    public DocumentArchiveEntitiesContext(string connectionString, Guid siteId)
    {
        this.connectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
        this.siteId = siteId;
    }

    /// <summary>
    /// Chains to the two-argument constructor for the null check and siteId, then sets the
    /// category.
    /// </summary>
    public DocumentArchiveEntitiesContext(string connectionString, Guid fileCategory, Guid siteId)
        : this(connectionString, siteId)
    {
        this.fileCategory = fileCategory;
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Configuration runs per instance, so each context connects with the string it was built
        // with.
        optionsBuilder.UseSqlServer(connectionString);
    }

    protected string GetConnectionString()
    {
        return connectionString;
    }

    protected Guid GetSiteId()
    {
        return siteId;
    }

    protected Guid GetFileCategory()
    {
        return fileCategory;
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // One to one relationship between FileNode and FileContent.
        // The foreign key is specified on the FileContent entity.
        modelBuilder.Entity<FileNode>()
            .HasOne(f => f.FileContent)
            .WithOne(c => c.File)
            .HasForeignKey<FileContent>(p => p.Id)
            .OnDelete(DeleteBehavior.Cascade);

        // One to one relationship between FileNode and FileThumbnail.
        // The foreign key is specified on the FileThumbnail entity.
        modelBuilder.Entity<FileNode>()
            .HasOne(f => f.FileThumbnail)
            .WithOne(t => t.File)
            .HasForeignKey<FileThumbnail>(p => p.Id)
            .OnDelete(DeleteBehavior.Cascade);

        // One to many relationship between DirectoryNode and FileNode
        modelBuilder.Entity<FileNode>()
            .HasOne(f => f.ParentDirectoryNode)
            .WithMany(d => d.Files)
            .OnDelete(DeleteBehavior.Cascade);

        // Restrict means a site cannot be deleted while files still reference it; contents,
        // thumbnails and directories get the same rule below.
        modelBuilder.Entity<FileNode>()
            .HasOne(f => f.Site)
            .WithMany(d => d.Files)
            .OnDelete(DeleteBehavior.Restrict);

        // Two filtered unique indexes split files by whether they have a parent: this one covers
        // files inside a directory, and the next covers root files, leaving the null parent column
        // out of the key. Example: two root files with the same Name, Extension, category and site
        // collide, while the same pair under different parents does not.
        modelBuilder.Entity<FileNode>()
            .HasIndex(f => new { f.Name, f.Extension, f.ParentDirectoryNodeId, f.FileCategory, f.SiteId })
            .IsUnique()
            .HasFilter($"{nameof(FileNode.ParentDirectoryNodeId)} IS NOT NULL");

        modelBuilder.Entity<FileNode>()
            .HasIndex(f => new { f.Name, f.Extension, f.FileCategory, f.SiteId })
            .IsUnique()
            .HasFilter($"{nameof(FileNode.ParentDirectoryNodeId)} IS NULL");

        // Each filter reads the instance fields, so every context applies its own site; when
        // fileCategory equals Guid.Empty the category test becomes true and rows of any category
        // in that site are returned.
        modelBuilder.Entity<FileNode>()
            .HasQueryFilter(f => f.SiteId == siteId && (fileCategory != Guid.Empty
                ? f.FileCategory == fileCategory
                : true));

        modelBuilder.Entity<FileContent>()
            .HasQueryFilter(f => f.SiteId == siteId && (fileCategory != Guid.Empty
                ? f.FileCategory == fileCategory
                : true));

        modelBuilder.Entity<FileThumbnail>()
            .HasQueryFilter(f => f.SiteId == siteId && (fileCategory != Guid.Empty
                ? f.FileCategory == fileCategory
                : true));

        // The database fills Ids with newsequentialid() and dates with getutcdate() only when an
        // insert leaves them unset, so these defaults do not refresh DateModified on update.
        modelBuilder.Entity<FileNode>()
            .Property(f => f.Id)
            .HasDefaultValueSql("newsequentialid()");

        modelBuilder.Entity<FileNode>().Property(f => f.DateCreated).HasDefaultValueSql("getutcdate()");
        modelBuilder.Entity<FileNode>().Property(f => f.DateModified).HasDefaultValueSql("getutcdate()");

        modelBuilder.Entity<FileContent>()
            .HasOne(f => f.Site)
            .WithMany(d => d.FileContents)
            .OnDelete(DeleteBehavior.Restrict);

        modelBuilder.Entity<FileContent>()
            .Property(f => f.Id)
            .HasDefaultValueSql("newsequentialid()");

        modelBuilder.Entity<FileContent>().Property(f => f.DateCreated).HasDefaultValueSql("getutcdate()");
        modelBuilder.Entity<FileContent>().Property(f => f.DateModified).HasDefaultValueSql("getutcdate()");

        modelBuilder.Entity<FileThumbnail>()
            .HasOne(f => f.Site)
            .WithMany(d => d.FileThumbnails)
            .OnDelete(DeleteBehavior.Restrict);

        modelBuilder.Entity<FileThumbnail>()
            .Property(f => f.Id)
            .HasDefaultValueSql("newsequentialid()");

        modelBuilder.Entity<FileThumbnail>().Property(f => f.DateCreated).HasDefaultValueSql("getutcdate()");
        modelBuilder.Entity<FileThumbnail>().Property(f => f.DateModified).HasDefaultValueSql("getutcdate()");

        // One to many relationship between a DirectoryNode and its subdirectories
        modelBuilder.Entity<DirectoryNode>()
            .HasOne(f => f.ParentDirectoryNode)
            .WithMany(d => d.Subdirectories)
            .OnDelete(DeleteBehavior.Restrict);

        // With the Restrict rule on subdirectories above, a directory can be deleted only after
        // its subdirectories are gone, while its files are removed by cascade.
        modelBuilder.Entity<DirectoryNode>()
            .HasOne(d => d.Site)
            .WithMany(d => d.DirectoryNodes)
            .OnDelete(DeleteBehavior.Restrict);

        modelBuilder.Entity<DirectoryNode>()
            .HasIndex(d => new { d.Name, d.ParentDirectoryNodeId, d.FileCategory, d.SiteId })
            .IsUnique()
            .HasFilter($"{nameof(DirectoryNode.ParentDirectoryNodeId)} IS NOT NULL");

        modelBuilder.Entity<DirectoryNode>()
            .HasIndex(d => new { d.Name, d.FileCategory, d.SiteId })
            .IsUnique()
            .HasFilter($"{nameof(DirectoryNode.ParentDirectoryNodeId)} IS NULL");

        // Unlike the file filters, directories must match fileCategory exactly, so a context with
        // the default category sees only directories stored with that same value.
        modelBuilder.Entity<DirectoryNode>()
            .HasQueryFilter(d => d.SiteId == siteId && d.FileCategory == fileCategory);

        modelBuilder.Entity<DirectoryNode>()
            .Property(d => d.Id)
            .HasDefaultValueSql("newsequentialid()");

        modelBuilder.Entity<DirectoryNode>().Property(d => d.DateCreated).HasDefaultValueSql("getutcdate()");
        modelBuilder.Entity<DirectoryNode>().Property(d => d.DateModified).HasDefaultValueSql("getutcdate()");

        // Site codes are unique, and sites have no query filter, so every context sees every site.
        modelBuilder.Entity<Site>()
            .HasIndex(s => s.Code)
            .IsUnique();

        modelBuilder.Entity<Site>()
            .Property(s => s.Id)
            .HasDefaultValueSql("newsequentialid()");

        modelBuilder.Entity<Site>().Property(s => s.DateCreated).HasDefaultValueSql("getutcdate()");
        modelBuilder.Entity<Site>().Property(s => s.DateModified).HasDefaultValueSql("getutcdate()");
    }

    public override int SaveChanges()
    {
        // Stamping and validation run before the base save, so the values reach the database and
        // an invalid entity stops the save.
        OnBeforeSaveChanges();

        return base.SaveChanges();
    }

    public override int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        OnBeforeSaveChanges();

        return base.SaveChanges(acceptAllChangesOnSuccess);
    }

    public override Task<int> SaveChangesAsync(CancellationToken cancellationToken = new())
    {
        OnBeforeSaveChanges();

        return base.SaveChangesAsync(cancellationToken);
    }

    public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess,
        CancellationToken cancellationToken = new())
    {
        OnBeforeSaveChanges();

        return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
    }

    private void OnBeforeSaveChanges()
    {
        // Only Added and Modified entries are handled, so deleted and unchanged entities are
        // neither stamped nor validated.
        IEnumerable<object> entities = ChangeTracker.Entries()
            .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified)
            .Select(e => e.Entity);

        foreach (var entity in entities)
        {
            // Overwrites SiteId and FileCategory with the context's values, so this instance
            // cannot save one of these entities into another site or category.
            if (entity is FileNode fileNode)
            {
                fileNode.SiteId = siteId;
                fileNode.FileCategory = fileCategory;
            }

            if (entity is FileContent fileContent)
            {
                fileContent.SiteId = siteId;
                fileContent.FileCategory = fileCategory;
            }

            if (entity is FileThumbnail fileThumbnail)
            {
                fileThumbnail.SiteId = siteId;
                fileThumbnail.FileCategory = fileCategory;
            }

            if (entity is DirectoryNode directoryNode)
            {
                directoryNode.SiteId = siteId;
                directoryNode.FileCategory = fileCategory;
            }

            // With validateAllProperties true, ValidateObject checks every data annotation and
            // throws ValidationException on the first failure, aborting the save; Site entities
            // are validated but not stamped.
            var context = new ValidationContext(entity);
            Validator.ValidateObject(entity, context, true);
        }
    }
}
