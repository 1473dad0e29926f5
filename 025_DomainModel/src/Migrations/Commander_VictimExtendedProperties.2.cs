using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20231206140739_Commander_VictimExtendedProperties")]
    /// <inheritdoc />
    public partial class Commander_VictimExtendedProperties : Migration
    {
    }
}
