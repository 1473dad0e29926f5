using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260511152003_EfHubColumnsUpdate")]
    public partial class EfHubColumnsUpdate : Migration
    {
    }
}
