using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations;

/// <inheritdoc />
public partial class adddepartmentsymbol : Migration
{
}
