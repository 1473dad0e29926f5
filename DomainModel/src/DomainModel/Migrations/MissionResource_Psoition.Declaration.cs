using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <seealso cref="Migration" />
    public partial class MissionResource_Psoition : Migration
    {
    }
}
