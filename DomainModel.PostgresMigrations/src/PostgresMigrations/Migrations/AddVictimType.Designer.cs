using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{

    public partial class AddVictimType : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
