using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250915084638_AddedFlagForFmsHistory")]
    public partial class AddedFlagForFmsHistory : Migration
    {
    }
}
