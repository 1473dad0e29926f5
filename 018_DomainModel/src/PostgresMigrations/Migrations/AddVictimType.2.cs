using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20260626102146_AddVictimType")]

    public partial class AddVictimType : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
