using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Newtonsoft.Json;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260617233330_AddFullSyncConfig")]
    public partial class AddFullSyncConfig : Migration
    {
    }
}
