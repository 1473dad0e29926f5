#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(global::DomainModel.DataEntitiesContext))]
    [Migration("20240423125927_SyncMaserClientDeleteCols")]
    /// <inheritdoc />
    public partial class SyncMaserClientDeleteCols : Migration
    {
    }
}
