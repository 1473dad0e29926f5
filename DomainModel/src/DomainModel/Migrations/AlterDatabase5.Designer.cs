using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class AlterDatabase5 : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_MessageType_Role_DefaultSenderRoleId",
                table: "MessageType");

            migrationBuilder.DropIndex(
                name: "IX_MessageType_DefaultSenderRoleId",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "DorbevexId",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "DefaultSenderRoleId",
                table: "MessageType");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_LandmarkObjectContact_ContactType",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "ContactType",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "Name",
                table: "LandmarkObjectContact");

            migrationBuilder.AlterColumn<string>(
                name: "LastName",
                table: "LandmarkObjectContact",
                type: "nvarchar(200)",
                maxLength: 200,
                nullable: false,
                oldClrType: typeof(string),
                oldMaxLength: 200,
                oldNullable: true);

            migrationBuilder.DropColumn(
                name: "ApiJsonValue",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "CareLevel",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "TemporaryCapacityChangeFirstLevel",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "TemporaryCapacityChangeInvolvedLevel",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "TemporaryCapacityChangeSecondLevel",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "TemporaryCapacityChangeThirdLevel",
                table: "LandmarkObjectRescue");

            migrationBuilder.AddColumn<bool>(
                name: "IsCareLevel1",
                table: "LandmarkObjectRescue",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsCareLevel2",
                table: "LandmarkObjectRescue",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsCareLevel3",
                table: "LandmarkObjectRescue",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "SumCapacityFirstLevel",
                table: "LandmarkObjectRescue",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "SumCapacityInvolvedLevel",
                table: "LandmarkObjectRescue",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "SumCapacitySecondLevel",
                table: "LandmarkObjectRescue",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "SumCapacityThirdLevel",
                table: "LandmarkObjectRescue",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.DropTable(
                name: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropTable(
                name: "LandmarkObjectHazard");
        }
    }
}
