using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations;

/// <inheritdoc />
[DbContext(typeof(DataEntitiesContext))]
[Migration("20250212152405_remove-els-mission-from-elsmissionhistory")]
public partial class removeelsmissionfromelsmissionhistory : Migration
{
}
