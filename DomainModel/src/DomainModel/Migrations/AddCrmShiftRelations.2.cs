using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
	public partial class AddCrmShiftRelations : Migration
	{
	}
}
