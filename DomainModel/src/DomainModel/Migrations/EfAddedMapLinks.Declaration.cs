using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class EfAddedMapLinks : Migration
    {
    }
}
