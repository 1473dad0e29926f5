using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
namespace DomainModel.Migrations
{
	[DbContext(typeof(DataEntitiesContext))]
	[Migration("20210429131443_CreateDatabaseSchema")]
	public partial class CreateDatabaseSchema : Migration { }
}
