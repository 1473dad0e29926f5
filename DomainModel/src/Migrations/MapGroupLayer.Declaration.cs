namespace Migrations;

using Microsoft.EntityFrameworkCore.Migrations;

public partial class MapGroupLayer : Migration {
}
