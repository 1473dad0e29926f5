using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
	[DbContext(typeof(DataEntitiesContext))]
	[Migration("20220907124021_AlterDatabase20")]
	public partial class AlterDatabase20 : Migration
	{
	}
}
