using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20220511141030_AlterDatabase13")]
public partial class AlterDatabase13 : Migration {
}
