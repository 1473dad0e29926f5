using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250304140748_Added_IxbenixLiveApiUser")]
    public partial class Added_IxbenixLiveApiUser : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
