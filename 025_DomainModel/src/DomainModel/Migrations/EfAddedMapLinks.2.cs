using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250318133756_EfAddedMapLinks")]
    public partial class EfAddedMapLinks : Migration
    {
    }
}
