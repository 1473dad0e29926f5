using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations
{
    /// <inheritdoc />
    public partial class AllwaysOffline : Migration
    {
    }
}
