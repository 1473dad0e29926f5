using Microsoft.EntityFrameworkCore.Metadata;
using DomainModel;

namespace DomainModel.Migrations;

[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DataEntitiesContext))]
[global::Microsoft.EntityFrameworkCore.Migrations.Migration("20230125140409_AlterDatabase31")]
public partial class AlterDatabase31 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
{
}
