using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20221012120305_AlterDatabase22")]
    public partial class AlterDatabase22 : Migration
    {
    }
}
