using DomainModel;
using DomainModel.Commands.Database;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250918171650_add-last-open-mission-date")]
    /// <inheritdoc />
    public partial class addlastopenmissiondate : Migration
    {
    }
}
