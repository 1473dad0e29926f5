using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace DomainModel.Migrations
{
	[DbContext(typeof(DataEntitiesContext))]
	[Migration("20250108132900_EfUpd_Message_Index")]
	partial class EfUpd_Message_Index
	{
	}
}
