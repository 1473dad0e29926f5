using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Newtonsoft.Json;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class AddFullSyncConfig : Migration
    {
    }
}
