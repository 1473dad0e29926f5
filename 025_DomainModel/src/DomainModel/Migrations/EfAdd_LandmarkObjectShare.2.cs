using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20241105134607_EfAdd_LandmarkObjectShare")]
public partial class EfAdd_LandmarkObjectShare : Migration {
}
