using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
namespace DomainModel.PostgresMigrations.Migrations
{
	public partial class SetAllAdminDepsAndNeedUpdateForResources : Migration
	{
	}
}
