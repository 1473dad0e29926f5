namespace Migrations
{
    using DomainModel;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    
    /// <inheritdoc />
    public partial class FixLandmarkObjectExternalIdForDeletedEntites : Migration
    {
    }
}
