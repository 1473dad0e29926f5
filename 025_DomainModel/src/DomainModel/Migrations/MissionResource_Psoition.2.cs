using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <seealso cref="Migration" />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241204101656_MissionResource_Psoition")]
    public partial class MissionResource_Psoition : Migration
    {
    }
}
