/*
 * Seeds one default row in each of seven tables (alarm keyword, radio channel, symbol, resource
 * type, message type, message subtype and user), each tagged with SitesIds.CommandxSiteId and
 * named with Consts.DefaultName. Up does not touch the database itself: every Sql and InsertData
 * call appends an operation that EF Core runs later, in call order. Each block first queues a
 * COUNT query by a fixed Guid, compares the string form of that call's result with "0" to get a
 * Boolean, and queues the insert when the Boolean is false. Rows that point at other rows are
 * queued after them.
 */
using System;
using System.Text.Json;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Common;
using static Common.Consts;
using DomainModel;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250219130314_AddDefaultImportValues")]
    public partial class AddDefaultImportValues : Migration
    {
        /// <summary>
        /// Both the existence checks and the cross-row references use fixed Guids. Changing one Id
        /// means changing every query string and Guid that repeats it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Boolean is computed while Up is building operations. The SELECT passed to Sql is
            // itself queued and runs with the inserts.
            Boolean AlarmKeywordDataExists = migrationBuilder.Sql("SELECT COUNT(1) FROM AlarmKeyword WHERE Id = '9887b915-4cb4-42bc-bc26-795e80e60150'").ToString() != "0";
            if (!AlarmKeywordDataExists)
            {
                // Values line up with the columns array by position, so a new column needs its
                // value at the same index. Each DateTime.UtcNow is evaluated separately, so the
                // timestamps can differ by a few ticks.
                migrationBuilder.InsertData(
                table: "AlarmKeyword",
                columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "Keyword", "Name", "MissionType", "ImportAsRegularMission", "ShowInELS", "IsLifeInDanger", "ExternalId", "DateInsertedInDatabase", "DateUpdatedInDatabase" },
                values: new object[,]
                {
                    { new Guid("9887b915-4cb4-42bc-bc26-795e80e60150"), DateTime.UtcNow, DateTime.UtcNow, SitesIds.CommandxSiteId, Consts.DefaultName, Consts.DefaultName, 0, true, false, false, null, DateTime.UtcNow, DateTime.UtcNow  },
                });
            }


            // The Id in this query string must match the Guid in the insert below, so that the
            // guard concerns the same row.
            Boolean RadioChannelExists = migrationBuilder.Sql("SELECT COUNT(1) FROM RadioChannel WHERE Id = 'a9d73df9-b1d0-405f-925a-9691b50f60ef'").ToString() != "0";
            if (!RadioChannelExists)
            {
                migrationBuilder.InsertData(
                table: "RadioChannel",
                columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "Name", "Description", "GroupName", "Explanation", "Type", "DateInsertedInDatabase", "DateUpdatedInDatabase","ExternalId" },
                values: new object[,]
                {
                    { new Guid("a9d73df9-b1d0-405f-925a-9691b50f60ef"), DateTime.UtcNow, DateTime.UtcNow, SitesIds.CommandxSiteId, Consts.DefaultName, "Import/Default Description", null, null, 1, DateTime.UtcNow, DateTime.UtcNow, null },
                });
            }

            // The Symbol block stays ahead of the ResourceType block because that row's SymbolId
            // holds this Guid.
            Boolean symbolExists = migrationBuilder.Sql("SELECT COUNT(1) FROM Symbol WHERE Id = '4fca0f15-1b35-49e6-83c5-eb2873fa9b77'").ToString() != "0";
            if (!symbolExists)
            {
                // SkipInitialSynchronization, the last value, is true. The payload columns (both
                // XML forms, Image and DeleteDate) are left null.
                migrationBuilder.InsertData(
                table: "Symbol",
                columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "SymbolName", "SymbolCategoryEnum", "IsResourceBaseSymbol", "IsMissionSymbol", "HasLabel", "SymbolXmlNotCompressed", "PredefinedSymbol", "SymbolXmlCompressed", "Image", "DeleteDate", "SymbolRenderer", "DateInsertedInDatabase", "DateUpdatedInDatabase", "SkipInitialSynchronization" },
                values: new object[,]
                {
                        { new Guid("4fca0f15-1b35-49e6-83c5-eb2873fa9b77"), DateTime.UtcNow, DateTime.UtcNow, SitesIds.CommandxSiteId, Consts.DefaultName, 12, false, false, false, null, null, null, null, null, 0, DateTime.UtcNow, DateTime.UtcNow , true },
                });
            }

            // The ResourceType check follows the same pattern, keyed on its own fixed Id.
            Boolean resourceTypeExists = migrationBuilder.Sql("SELECT COUNT(1) FROM ResourceType WHERE Id = '90a8e406-bf51-47de-a638-2a03d1779696'").ToString() != "0";
            if (!resourceTypeExists)
            {
                // SymbolId repeats the Symbol Guid queued above. SymbolGroup is set to "SE_Fire",
                // and the three required leader and staff counts are zero.
                migrationBuilder.InsertData(
                table: "ResourceType",
                columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "Type", "Description", "RequiredResourceLeaderCount", "RequiredGroupLeaderCount", "RequiredStaffCount", "ServiceType", "SymbolKey", "SymbolLabel", "SymbolBrush", "SymbolGroup", "DeleteDate", "SymbolId", "ExternalId", "DateInsertedInDatabase", "DateUpdatedInDatabase" },
                values: new object[,]
                {
                    { new Guid("90a8e406-bf51-47de-a638-2a03d1779696"), DateTime.UtcNow, DateTime.UtcNow, SitesIds.CommandxSiteId, Consts.DefaultName, "Import/Default Description", 0, 0, 0, 1, null, null, null, "SE_Fire", null, new Guid("4fca0f15-1b35-49e6-83c5-eb2873fa9b77"), null, DateTime.UtcNow, DateTime.UtcNow   },
                });
            }

            // The MessageType block must run before MessageSubType, whose row carries this Id.
            Boolean messageTypeExists = migrationBuilder.Sql("SELECT COUNT(1) FROM MessageType WHERE Id = '9ddbbcd2-7ccd-4d86-b71e-e17dafa60149'").ToString() != "0";
            if (!messageTypeExists)
            {
                // ExternalId is an empty string here, where the other tables pass null. Both
                // visibility flags are false and IsDefaultForDiary is false.
                migrationBuilder.InsertData(
                 table: "MessageType",
                 columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "Name", "Priority", "Direction", "TransportWay", "Status", "Accuracy", "Color", "IsDefaultForDiary", "DeleteDate", "DateInsertedInDatabase", "DateUpdatedInDatabase", "ExternalId", "IsNote", "DefaultSenderRoleId", "VisibleInDiaryMode", "VisibleInNormalMode" },
                 values: new object[,]
                 {
                        { new Guid("9ddbbcd2-7ccd-4d86-b71e-e17dafa60149"), DateTime.UtcNow, DateTime.UtcNow, SitesIds.CommandxSiteId, Consts.DefaultName, 1, 1, 1, 1, 1, 5, false, null, DateTime.UtcNow, DateTime.UtcNow, "", false, null, false, false},
                 });
            }


            // The subtype is checked and inserted only after its parent message type has been
            // queued.
            Boolean messageSubTypeExists = migrationBuilder.Sql("SELECT COUNT(1) FROM MessageSubType WHERE Id = '136a126b-e7f2-431e-9277-7b99404b2738'").ToString() != "0";
            if (!messageSubTypeExists)
            {
                // MessageTypeId equals the MessageType Guid above, so moving this block earlier
                // would reference a row not yet inserted.
                migrationBuilder.InsertData(
                   table: "MessageSubType",
                   columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "Name", "DeleteDate", "MessageTypeId", "DateInsertedInDatabase", "DateUpdatedInDatabase" },
                   values: new object[,]
                   {
                        { new Guid("136a126b-e7f2-431e-9277-7b99404b2738"), DateTime.UtcNow, DateTime.UtcNow, SitesIds.CommandxSiteId, Consts.DefaultName, null, new Guid("9ddbbcd2-7ccd-4d86-b71e-e17dafa60149"), DateTime.UtcNow, DateTime.UtcNow  }
                   });
            }


            // User is bracketed in the raw SQL because it is a reserved word in SQL Server.
            // InsertData below receives the bare name and quotes it itself.
            Boolean userExists = migrationBuilder.Sql("SELECT COUNT(1) FROM [User] WHERE Id = '56df22b7-22e6-45e6-8804-0e47e136472d'").ToString() != "0";
            if (!userExists)
            {
                // Unlike the other rows, the four timestamps are a fixed local DateTime rather
                // than UtcNow, so every run writes the same values. MustChangePassword is true,
                // and AccountDeactivated is false.
                migrationBuilder.InsertData(
                  table: "User",
                  columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "Phone", "Name", "Initials", "TransponderId", "BarcodeId", "Password", "Salt", "AccountDeactivated", "CannotChangePassword", "LoginBypassActiveDirectory", "ChangePasswordByQuestion", "Question", "Answer", "Culture", "Image", "Rank", "BusinessId", "MustChangePassword", "ActiveDirectoryLogin", "ActiveDirectorySid", "ActiveDirectoryGuid", "LicenseOrganization", "TypeOfUser", "NewElsView", "LicenseGeomapsLevel", "LicenseScenarioLevel", "DateInsertedInDatabase", "DateUpdatedInDatabase", "SkipInitialSynchronization", "IsAccountDeactivatedAutomatically", "AdministratorUserSubtype" },
                  values: new object[,]
                  {
                    { new Guid("56df22b7-22e6-45e6-8804-0e47e136472d"), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local), SitesIds.CommandxSiteId, null, Consts.DefaultName, Consts.DefaultName, null, null, "######", "######", false, false, false, false, null, null, null, null, null, null, true, null, null, null, 0, 1, false, 0, 0, new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local), false, false, 0x10 },
                  });
            }
        }
    }
}
