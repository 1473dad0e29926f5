using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class AddCreatorDepartmentStationId : Migration
    {
    }
}
