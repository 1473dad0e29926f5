using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.PostgresMigrations.Migrations
{
    public partial class Added_MissionChecklistItems
    {
    }
}
