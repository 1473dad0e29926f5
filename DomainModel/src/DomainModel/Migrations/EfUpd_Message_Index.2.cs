using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
	/// <inheritdoc />
	public partial class EfUpd_Message_Index : Migration
	{
	}
}
