#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class Simple_v2 : Migration
    {
    }
}
