using Microsoft.EntityFrameworkCore.Metadata;
using DomainModel;

namespace DomainModel.Migrations;

public partial class AlterDatabase31 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
{
}
