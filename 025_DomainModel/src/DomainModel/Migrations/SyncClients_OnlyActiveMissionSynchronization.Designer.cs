using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250710085308_SyncClients_OnlyActiveMissionSynchronization")]
    public partial class SyncClients_OnlyActiveMissionSynchronization : Migration
    {
    }
}
