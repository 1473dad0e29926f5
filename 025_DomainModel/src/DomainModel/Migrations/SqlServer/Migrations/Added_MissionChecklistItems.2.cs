using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata;

namespace DomainModel.Migrations.SqlServer.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260617135816_Added_MissionChecklistItems")]
    public partial class Added_MissionChecklistItems : Migration
    {
    }
}
