namespace DomainModel.Migrations.SqlServer.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260526090337_MissionChecklist")]
    public partial class MissionChecklist : Migration
    {
    }
}
