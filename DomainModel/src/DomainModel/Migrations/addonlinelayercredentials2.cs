using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250815135624_add-online-layer-credentials2")]
    /// <inheritdoc />
    public partial class addonlinelayercredentials2 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
