using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata;

namespace DomainModel.Migrations.SqlServer.Migrations
{
    public partial class Added_MissionChecklistItems : Migration
    {
    }
}
