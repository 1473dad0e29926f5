/*
 * Gives the shared document archive model a PostgreSQL form. It binds the context to Npgsql and
 * adds database-side defaults and unique indexes. The three constructors only pass their arguments
 * to the base context. OnModelCreating runs the base model first and then
 * ConfigurePostgreSqlDefaults, so the PostgreSQL settings are laid on top of the shared entity
 * mappings. A design-time factory builds the same context from a fixed local connection string,
 * which lets EF Core tooling create it outside the running application.
 */
using System;

using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Providers.SqlServer.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Npgsql.EntityFrameworkCore.PostgreSQL.Infrastructure;

namespace DocumentArchive.Providers.SqlServer.DataAccess;

/// <summary>
/// Sealed and internal, so the shared model can be changed only through the base class.
/// </summary>
internal sealed class PostgresDocumentArchiveEntitiesContext : DocumentArchiveEntitiesContext
{
    public PostgresDocumentArchiveEntitiesContext(string connectionString)
        : base(connectionString)
    {
    }

    public PostgresDocumentArchiveEntitiesContext(string connectionString, Guid siteId)
        : base(connectionString, siteId)
    {
    }

    public PostgresDocumentArchiveEntitiesContext(string connectionString, Guid fileCategory, Guid siteId)
        : base(connectionString, fileCategory, siteId)
    {
    }

    /// <summary>
    /// The provider is chosen here and not through injected options, so each instance connects with
    /// the connection string that the base class returns.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseNpgsql(GetConnectionString());
    }

    /// <summary>
    /// The base call must come first because the entities have to be mapped before PostgreSQL
    /// defaults and indexes can be added to them.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        ConfigurePostgreSqlDefaults(modelBuilder);
    }

    /// <summary>
    /// EF Core leaves a property with a SQL default out of the INSERT when it still holds its CLR
    /// default. A new entity with Guid.Empty as its Id therefore gets a server-generated UUID, and
    /// the database fills the dates.
    /// </summary>
    private void ConfigurePostgreSqlDefaults(ModelBuilder modelBuilder)
    {
        // File Node entity defaults
        modelBuilder.Entity<FileNode>()
            .Property(f => f.Id)
            .HasDefaultValueSql("gen_random_uuid()");

        modelBuilder.Entity<FileNode>()
            .Property(f => f.DateCreated)
            .HasDefaultValueSql("now() at time zone 'utc'");

        // This default applies only when a row is inserted; nothing here updates DateModified on
        // later saves.
        modelBuilder.Entity<FileNode>()
            .Property(f => f.DateModified)
            .HasDefaultValueSql("now() at time zone 'utc'");

        // File Content entity defaults
        modelBuilder.Entity<FileContent>()
            .Property(f => f.Id)
            .HasDefaultValueSql("gen_random_uuid()");

        modelBuilder.Entity<FileContent>()
            .Property(f => f.DateCreated)
            .HasDefaultValueSql("now() at time zone 'utc'");

        modelBuilder.Entity<FileContent>()
            .Property(f => f.DateModified)
            .HasDefaultValueSql("now() at time zone 'utc'");

        // File Thumbnail entity defaults
        modelBuilder.Entity<FileThumbnail>()
            .Property(f => f.Id)
            .HasDefaultValueSql("gen_random_uuid()");

        modelBuilder.Entity<FileThumbnail>()
            .Property(f => f.DateCreated)
            .HasDefaultValueSql("now() at time zone 'utc'");

        modelBuilder.Entity<FileThumbnail>()
            .Property(f => f.DateModified)
            .HasDefaultValueSql("now() at time zone 'utc'");

        // Directory Node entity defaults
        modelBuilder.Entity<DirectoryNode>()
            .Property(d => d.Id)
            .HasDefaultValueSql("gen_random_uuid()");

        modelBuilder.Entity<DirectoryNode>()
            .Property(d => d.DateCreated)
            .HasDefaultValueSql("now() at time zone 'utc'");

        modelBuilder.Entity<DirectoryNode>()
            .Property(d => d.DateModified)
            .HasDefaultValueSql("now() at time zone 'utc'");

        // Site entity defaults
        modelBuilder.Entity<Site>()
            .Property(s => s.Id)
            .HasDefaultValueSql("gen_random_uuid()");

        modelBuilder.Entity<Site>()
            .Property(s => s.DateCreated)
            .HasDefaultValueSql("now() at time zone 'utc'");

        modelBuilder.Entity<Site>()
            .Property(s => s.DateModified)
            .HasDefaultValueSql("now() at time zone 'utc'");

        // Configure PostgreSQL-specific unique indexes
        modelBuilder.Entity<FileNode>()
            .HasIndex(f => new { f.Name, f.Extension, f.ParentDirectoryNodeId, f.FileCategory, f.SiteId })
            .IsUnique()
            .HasFilter("\"ParentDirectoryNodeId\" IS NOT NULL");

        // PostgreSQL treats NULLs as distinct in unique indexes, so the index with the parent
        // column cannot stop duplicate root entries. These partial indexes leave out the nullable
        // column for rows whose parent is NULL. For example, a second root file named "a" with the
        // same extension, category and site is rejected here. The quoted column name keeps its
        // case, which PostgreSQL would otherwise fold to lowercase.
        modelBuilder.Entity<FileNode>()
            .HasIndex(f => new { f.Name, f.Extension, f.FileCategory, f.SiteId })
            .IsUnique()
            .HasFilter("\"ParentDirectoryNodeId\" IS NULL");

        modelBuilder.Entity<DirectoryNode>()
            .HasIndex(d => new { d.Name, d.ParentDirectoryNodeId, d.FileCategory, d.SiteId })
            .IsUnique()
            .HasFilter("\"ParentDirectoryNodeId\" IS NOT NULL");

        modelBuilder.Entity<DirectoryNode>()
            .HasIndex(d => new { d.Name, d.FileCategory, d.SiteId })
            .IsUnique()
            .HasFilter("\"ParentDirectoryNodeId\" IS NULL");
    }
}

/// <summary>
/// EF Core design-time tools find this factory to create the context without the application's
/// configuration; args is ignored.
/// </summary>
internal class PostgresDocumentArchiveEntitiesContextFactory : IDesignTimeDbContextFactory<PostgresDocumentArchiveEntitiesContext>
{
    public PostgresDocumentArchiveEntitiesContext CreateDbContext(string[] args)
    {
        // Use PostgreSQL format for design-time context creation
        var connectionString = "Host=localhost;Database=MiviZoDocumentArchive_DesignTime;Username=postgres;Password=postgres";
        return new PostgresDocumentArchiveEntitiesContext(connectionString);
    }
}
