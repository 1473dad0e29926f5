using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    public partial class MissionChecklist : Migration
    {
    }
}
