using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    public partial class Commander_VictimExtendedProperties : Migration
    {
    }
}
