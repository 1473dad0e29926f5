using DomainModel.ORM;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
namespace DomainModel.PostgresMigrations.Migrations
{
	[DbContext(typeof(DataEntitiesContext))]
	[Migration("20260622110928_SetAllAdminDepsAndNeedUpdateForResources")]
	public partial class SetAllAdminDepsAndNeedUpdateForResources : Migration
	{
	}
}
