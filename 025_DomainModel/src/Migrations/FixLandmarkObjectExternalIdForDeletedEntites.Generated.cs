namespace Migrations
{
    using DomainModel;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20231110152448_FixLandmarkObjectExternalIdForDeletedEntites")]
    public partial class FixLandmarkObjectExternalIdForDeletedEntites : Migration
    {
    }
}
