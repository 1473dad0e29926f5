using Microsoft.EntityFrameworkCore.Metadata;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220609090346_AlterDatabase15")]
    public partial class AlterDatabase15 : Migration
    {
    }
}
