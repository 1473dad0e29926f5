/*
 * Adds EDI reference data to the dbo schema. Up gives six existing tables new nullable columns,
 * creates seven code tables of one shape, seeds them with fixed rows and then indexes them. Down
 * removes all of it again. The seven integer columns added to T_CONSIGNMENT and T_SETTLEMENT hold
 * ids of rows in the code tables; no foreign key is declared between them, so the link is by
 * matching value only. Order matters in Up: a table must exist before InsertData writes to it, and
 * each unique CODE index is built after its table is seeded. In Down, the EDI_CODE indexes are
 * dropped before the columns they cover.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class @Added_Logistic : Migration
    {
        /// <summary>
        /// EF Core turns this sequence of operations into SQL for the target database. Every added
        /// column is nullable, so existing rows in the altered tables read NULL afterwards and need
        /// no default or backfill. The steps run columns, then tables, then seed rows, then
        /// indexes, and each later group relies on the earlier ones having run.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The only column added to T_SETTLEMENT. It holds an EDI_SETTLEMENT_ID from
            // T_EDI_SETTLEMENT (1 to 3 after seeding), or NULL where none is set.
            migrationBuilder.AddColumn<int?>(
                name: "EDI_SETTLEMENT_ID",
                schema: "dbo",
                table: "T_SETTLEMENT",
                type: "int",
                nullable: true);

            // Each of the six T_CONSIGNMENT columns from here on pairs with the code table whose
            // id column has the same name. Each stores that table's integer id, not its CODE. For
            // mode of transport, id 2 is Rail while its CODE is "3"; writing the code 3 into this
            // column would point at id 3, Road.
            migrationBuilder.AddColumn<int?>(
                name: "EDI_MODE_OF_TRANSPORT_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT",
                type: "int",
                nullable: true);

            // Holds an id from T_EDI_PAYMENT_CONDITION, whose seeded ids run from 1 to 13.
            migrationBuilder.AddColumn<int?>(
                name: "EDI_PAYMENT_CONDITION_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT",
                type: "int",
                nullable: true);

            // Holds an id from T_EDI_PRIORITY, seeded with ids 1 to 5.
            migrationBuilder.AddColumn<int?>(
                name: "EDI_PRIORITY_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT",
                type: "int",
                nullable: true);

            // Holds an id from T_EDI_SERVICE_LEVEL, seeded with ids 1 to 5, one per
            // three-character code.
            migrationBuilder.AddColumn<int?>(
                name: "EDI_SERVICE_LEVEL_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT",
                type: "int",
                nullable: true);

            // Holds an id from T_EDI_TRANSPORT_MODE, the largest code table here, with 47 seeded
            // ids.
            migrationBuilder.AddColumn<int?>(
                name: "EDI_TRANSPORT_MODE_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT",
                type: "int",
                nullable: true);

            // Holds an id from T_EDI_TRANSPORT_TYPE, seeded with ids 1 to 36. Transport mode and
            // transport type share CODE strings with different meanings: "FR" is Freight in one
            // and Freighter in the other, and "SC" is Service Courier versus Scheduled Cargo. So
            // the column used, not the code text, decides which table a value belongs to.
            migrationBuilder.AddColumn<int?>(
                name: "EDI_TRANSPORT_TYPE_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT",
                type: "int",
                nullable: true);

            // The nine CUSTODIAN_ columns on T_INVENTORY hold a custodian's code and address as
            // free text, each nvarchar(255). maxLength records the same 255 limit in the EF model
            // that the column type sets in the database.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_ADDRESS_1",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // Each address line is its own nullable column. SQL Server rejects a value longer than
            // 255 characters here with a truncation error instead of cutting it short.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_ADDRESS_2",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // The third address line has the same width and nullability as the others, so a caller
            // may fill any subset of lines.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_ADDRESS_3",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // The fourth and last address line; an address needing more lines has no further
            // column to go into.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_ADDRESS_4",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // City, country, post code and sub-region follow the same nvarchar(255) shape.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_CITY_NAME",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // CUSTODIAN_CODE gets no index and no unique constraint, so many inventory rows may
            // carry the same custodian code.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_CODE",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // Country is free text of up to 255 characters; it is not checked against any list
            // here.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_COUNTRY",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // Post code is stored as text, so leading zeros and letters are kept as entered.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_POST_CODE",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // Sub-region completes the custodian address columns; Down drops all nine of them.
            migrationBuilder.AddColumn<string>(
                name: "CUSTODIAN_SUB_REGION",
                schema: "dbo",
                table: "T_INVENTORY",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // T_CLEARANCE, T_CHARGE and T_CONSOLIDATION each gain a free-text EDI_CODE and
            // EDI_DESCRIPTION pair, not an id into a code table. Near the end of Up, EDI_CODE on
            // each of the three gets a non-unique index, so repeated codes across rows are
            // allowed.
            migrationBuilder.AddColumn<string>(
                name: "EDI_CODE",
                schema: "dbo",
                table: "T_CLEARANCE",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // EDI_DESCRIPTION is capped at 255 characters, while DESCRIPTION in the code tables
            // below allows 500. A code-table description longer than 255 characters will not fit
            // here.
            migrationBuilder.AddColumn<string>(
                name: "EDI_DESCRIPTION",
                schema: "dbo",
                table: "T_CLEARANCE",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // The charge pair matches the clearance pair column for column, and its EDI_CODE gets
            // its own index further down.
            migrationBuilder.AddColumn<string>(
                name: "EDI_CODE",
                schema: "dbo",
                table: "T_CHARGE",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // Nullable like the others, so existing charge rows start with no EDI description.
            migrationBuilder.AddColumn<string>(
                name: "EDI_DESCRIPTION",
                schema: "dbo",
                table: "T_CHARGE",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // Consolidation is the third table to gain the EDI_CODE and EDI_DESCRIPTION pair.
            migrationBuilder.AddColumn<string>(
                name: "EDI_CODE",
                schema: "dbo",
                table: "T_CONSOLIDATION",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // Last column added in Up; the code tables are created next.
            migrationBuilder.AddColumn<string>(
                name: "EDI_DESCRIPTION",
                schema: "dbo",
                table: "T_CONSOLIDATION",
                type: "nvarchar(255)",
                maxLength: 255,
                nullable: true);

            // All seven code tables share five columns: an integer id that is the primary key, a
            // required CODE of up to 255 characters, a required DESCRIPTION of nvarchar(500), an
            // IS_ACTIVE bit and a TSV rowversion. The id column has no identity setting, so
            // inserts must supply it, as the seed rows below do. IS_ACTIVE uses the SQL default
            // N'1', which SQL Server converts to bit 1, so a row inserted without that column
            // starts active.
            migrationBuilder.CreateTable(
                name: "T_EDI_MODE_OF_TRANSPORT",
                schema: "dbo",
                columns: table => new
                {
                    EDI_MODE_OF_TRANSPORT_ID = table.Column<int>(type: "int", nullable: false),
                    CODE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                    DESCRIPTION = table.Column<string>(type: "nvarchar(500)", nullable: false),
                    IS_ACTIVE = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "N'1'"),
                    TSV = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    // The primary key name repeats the table name. DropTable in Down removes the
                    // key along with the table.
                    table.PrimaryKey("PK_T_EDI_MODE_OF_TRANSPORT", x => x.EDI_MODE_OF_TRANSPORT_ID);
                });

            // TSV is a rowversion that the server changes on every insert and update. rowVersion:
            // true makes EF treat it as a concurrency token: an update whose row changed since it
            // was read affects no rows, and EF reports a concurrency conflict.
            migrationBuilder.CreateTable(
                name: "T_EDI_PAYMENT_CONDITION",
                schema: "dbo",
                columns: table => new
                {
                    EDI_PAYMENT_CONDITION_ID = table.Column<int>(type: "int", nullable: false),
                    CODE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                    DESCRIPTION = table.Column<string>(type: "nvarchar(500)", nullable: false),
                    IS_ACTIVE = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "N'1'"),
                    TSV = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    // Same key pattern as the table before; ids are the values given in the seed
                    // rows.
                    table.PrimaryKey("PK_T_EDI_PAYMENT_CONDITION", x => x.EDI_PAYMENT_CONDITION_ID);
                });

            // Priority uses the shared layout. Its seeded ids line up with its CODE digits.
            migrationBuilder.CreateTable(
                name: "T_EDI_PRIORITY",
                schema: "dbo",
                columns: table => new
                {
                    EDI_PRIORITY_ID = table.Column<int>(type: "int", nullable: false),
                    CODE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                    DESCRIPTION = table.Column<string>(type: "nvarchar(500)", nullable: false),
                    IS_ACTIVE = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "N'1'"),
                    TSV = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_T_EDI_PRIORITY", x => x.EDI_PRIORITY_ID);
                });

            // The service-level table; a few of its seeded codes carry trailing spaces.
            migrationBuilder.CreateTable(
                name: "T_EDI_SERVICE_LEVEL",
                schema: "dbo",
                columns: table => new
                {
                    EDI_SERVICE_LEVEL_ID = table.Column<int>(type: "int", nullable: false),
                    CODE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                    DESCRIPTION = table.Column<string>(type: "nvarchar(500)", nullable: false),
                    IS_ACTIVE = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "N'1'"),
                    TSV = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_T_EDI_SERVICE_LEVEL", x => x.EDI_SERVICE_LEVEL_ID);
                });

            // T_EDI_SETTLEMENT is the only code table referenced from T_SETTLEMENT rather than
            // T_CONSIGNMENT.
            migrationBuilder.CreateTable(
                name: "T_EDI_SETTLEMENT",
                schema: "dbo",
                columns: table => new
                {
                    EDI_SETTLEMENT_ID = table.Column<int>(type: "int", nullable: false),
                    CODE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                    DESCRIPTION = table.Column<string>(type: "nvarchar(500)", nullable: false),
                    IS_ACTIVE = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "N'1'"),
                    TSV = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_T_EDI_SETTLEMENT", x => x.EDI_SETTLEMENT_ID);
                });

            // The transport-mode table, same shape as the rest, holds the largest seed list.
            migrationBuilder.CreateTable(
                name: "T_EDI_TRANSPORT_MODE",
                schema: "dbo",
                columns: table => new
                {
                    EDI_TRANSPORT_MODE_ID = table.Column<int>(type: "int", nullable: false),
                    CODE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                    DESCRIPTION = table.Column<string>(type: "nvarchar(500)", nullable: false),
                    IS_ACTIVE = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "N'1'"),
                    TSV = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_T_EDI_TRANSPORT_MODE", x => x.EDI_TRANSPORT_MODE_ID);
                });

            // Last of the seven tables. All of them must exist before the InsertData calls that
            // follow, which would fail against a missing table.
            migrationBuilder.CreateTable(
                name: "T_EDI_TRANSPORT_TYPE",
                schema: "dbo",
                columns: table => new
                {
                    EDI_TRANSPORT_TYPE_ID = table.Column<int>(type: "int", nullable: false),
                    CODE = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                    DESCRIPTION = table.Column<string>(type: "nvarchar(500)", nullable: false),
                    IS_ACTIVE = table.Column<bool>(type: "bit", nullable: false, defaultValueSql: "N'1'"),
                    TSV = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_T_EDI_TRANSPORT_TYPE", x => x.EDI_TRANSPORT_TYPE_ID);
                });

            // Seed rows set id, CODE, DESCRIPTION and IS_ACTIVE but never TSV. SQL Server does not
            // accept explicit values for a rowversion column and fills it itself. Here ids 1 to 4
            // map to codes "1", "3", "4" and "9", so finding a row from a code must query CODE,
            // not the id.
            migrationBuilder.InsertData(
                schema: "dbo",
                table: "T_EDI_MODE_OF_TRANSPORT",
                columns: new[] { "EDI_MODE_OF_TRANSPORT_ID", "CODE", "DESCRIPTION", "IS_ACTIVE" },
                values: new object[,]
                {
                    { 1, "1", "Air", true },
                    { 2, "3", "Rail", true },
                    { 3, "4", "Road", true },
                    { 4, "9", "Intermodal", true }
                });

            // This column list leaves out IS_ACTIVE, so all 13 rows take the column default and
            // start active, the same as tables whose rows set true explicitly.
            migrationBuilder.InsertData(
                schema: "dbo",
                table: "T_EDI_PAYMENT_CONDITION",
                columns: new[] { "EDI_PAYMENT_CONDITION_ID", "CODE", "DESCRIPTION" },
                values: new object[,]
                {
                    { 1, "CCP", "Collect Paid (common carrier only)" },
                    { 2, "CCT", "Collect Terms" },
                    { 3, "CIP", "Collect Invoiced Paid" },
                    { 4, "CIT", "Collect Invoiced Terms" },
                    { 5, "CPP", "Collect Payment Paid" },
                    { 6, "CPT", "Collect Payment Terms" },
                    { 7, "PAP", "Prepaid Paid" },
                    { 8, "PAT", "Prepaid Terms" },
                    { 9, "PPC", "Prepaid Payment Paid" },
                    { 10, "PPP", "Prepaid on Prior Invoice Paid" },
                    { 11, "PPT", "Prepaid on Prior Invoice Terms" },
                    { 12, "PPY", "Prepaid Payment Terms" },
                    { 13, "SIP", "Shipper Pay" }
                });

            // Priority ids 1 to 5 equal their CODE digits, so id 3 and code "3" both mean Normal.
            // That match holds only in this table.
            migrationBuilder.InsertData(
                schema: "dbo",
                table: "T_EDI_PRIORITY",
                columns: new[] { "EDI_PRIORITY_ID", "CODE", "DESCRIPTION", "IS_ACTIVE" },
                values: new object[,]
                {
                    { 1, "1", "Highest", true },
                    { 2, "2", "High", true },
                    { 3, "3", "Normal", true },
                    { 4, "4", "Low", true },
                    { 5, "5", "Lowest", true }
                });

            // "DF " and "FF " are stored with a trailing space as written. SQL Server ignores
            // trailing spaces when comparing strings with =, so a query for "DF" still finds id 2.
            // The value read back keeps the space, and a new row with CODE "DF" would collide with
            // it in the unique CODE index.
            migrationBuilder.InsertData(
                schema: "dbo",
                table: "T_EDI_SERVICE_LEVEL",
                columns: new[] { "EDI_SERVICE_LEVEL_ID", "CODE", "DESCRIPTION", "IS_ACTIVE" },
                values: new object[,]
                {
                    { 1, "EXP", "Immediate Express Service", true },
                    { 2, "DF ", "Day-Definite Express Service", true },
                    { 3, "FF ", "Full Faculty Service, as Determined", true },
                    { 4, "NON", "Non-Compliant", true },
                    { 5, "PAR", "Per Terms of the Bill of Lading", true }
                });

            // Three settlement rows, ids 1 to 3, whose CODE values are words of four or five
            // letters rather than fixed-width codes.
            migrationBuilder.InsertData(
                schema: "dbo",
                table: "T_EDI_SETTLEMENT",
                columns: new[] { "EDI_SETTLEMENT_ID", "CODE", "DESCRIPTION", "IS_ACTIVE" },
                values: new object[,]
                {
                    { 1, "CASH", "COD - Cash on Delivery Control Number", true },
                    { 2, "CHECK", "COD - Check Control Number", true },
                    { 3, "USPS", "COD - United States Postal Service", true }
                });

            // 47 rows. Several single-letter codes are padded with a space, such as "G " and "M ",
            // and one numeric code, "81", sits at id 47. Ids follow list order, not code order:
            // "TW" is id 43 and "TT" is id 44, so an id cannot be worked out from a code's
            // alphabetical position.
            migrationBuilder.InsertData(
                schema: "dbo",
                table: "T_EDI_TRANSPORT_MODE",
                columns: new[] { "EDI_TRANSPORT_MODE_ID", "CODE", "DESCRIPTION", "IS_ACTIVE" },
                values: new object[,]
                {
                    { 1, "AO", "Auto", true },
                    { 2, "BA", "Barge", true },
                    { 3, "BP", "Backpack", true },
                    { 4, "CB", "Bicycle Messenger", true },
                    { 5, "CH", "Charter", true },
                    { 6, "CN", "Consignee Vehicle", true },
                    { 7, "CO", "Conveyor", true },
                    { 8, "CT", "Container", true },
                    { 9, "DV", "Door-to-Door Vehicle", true },
                    { 10, "EX", "Express Container", true },
                    { 11, "FD", "Fork Lift Dolly (Air), Fork Lift (Land)", true },
                    { 12, "FR", "Freight", true },
                    { 13, "FS", "Freighter", true },
                    { 14, "G ", "Glider", true },
                    { 15, "HO", "Hopper Car", true },
                    { 16, "IO", "Intraoffice Messenger", true },
                    { 17, "IP", "Inline Package", true },
                    { 18, "IT", "Intermodal < 45", true },
                    { 19, "J ", "Jetfoil", true },
                    { 20, "JX", "Jumbo Container (Air), or Jumbo (Land)", true },
                    { 21, "LC", "Locomotive", true },
                    { 22, "M ", "Mail", true },
                    { 23, "MO", "Moke", true },
                    { 24, "MX", "Moke-Refrigerated", true },
                    { 25, "N ", "Notice", true },
                    { 26, "NA", "Not Declared", true },
                    { 27, "NC", "Not Carried", true },
                    { 28, "PA", "Passenger", true },
                    { 29, "PG", "Package", true },
                    { 30, "PU", "Push Cart", true },
                    { 31, "R ", "Rate Service", true },
                    { 32, "RC", "Roll Container", true },
                    { 33, "RF", "Reefer", true },
                    { 34, "RO", "Road Transportation Service", true },
                    { 35, "S ", "Stage", true },
                    { 36, "SB", "Stake/Bed", true },
                    { 37, "SC", "Service Courier", true },
                    { 38, "SF", "Submarine Foil", true },
                    { 39, "SR", "Skee Rold", true },
                    { 40, "SS", "Scottish Service", true },
                    { 41, "ST", "Skateboard", true },
                    { 42, "TO", "Tote Box", true },
                    { 43, "TW", "Tow Truck", true },
                    { 44, "TT", "Tank Truck", true },
                    { 45, "U ", "Special", true },
                    { 46, "UW", "Unknown", true },
                    { 47, "81", "Cruiser", true }
                });

            // 36 rows that, like the payment conditions, omit IS_ACTIVE and take the default of 1.
            migrationBuilder.InsertData(
                schema: "dbo",
                table: "T_EDI_TRANSPORT_TYPE",
                columns: new[] { "EDI_TRANSPORT_TYPE_ID", "CODE", "DESCRIPTION" },
                values: new object[,]
                {
                    { 1, "AT", "Air Taxi" },
                    { 2, "CF", "Charter - Foreign" },
                    { 3, "CO", "Charter - Off Route" },
                    { 4, "CS", "Charter - Supplemental" },
                    { 5, "EA", "Expedited - Airline" },
                    { 6, "FC", "Freighter - Combination" },
                    { 7, "FF", "Freighter - Foreign" },
                    { 8, "FR", "Freighter" },
                    { 9, "HR", "Helicopter" },
                    { 10, "PT", "Pre-Transport" },
                    { 11, "SC", "Scheduled Cargo" },
                    { 12, "SD", "Scheduled Passenger/Cargo - Domestic" },
                    { 13, "SF", "Scheduled Passenger/Cargo - Foreign" },
                    { 14, "SP", "Scheduled Passenger" },
                    { 15, "AG", "Auto Rail" },
                    { 16, "BL", "Boxcar Load" },
                    { 17, "ED", "Expedited Surface - Domestic" },
                    { 18, "EF", "Expedited Surface - Foreign" },
                    { 19, "FC", "Freight Consolidation" },
                    { 20, "FD", "Freight Direct" },
                    { 21, "FN", "Fright Forwarder" },
                    { 22, "IB", "Intermodal - Bimodal" },
                    { 23, "IC", "Intermodal Container" },
                    { 24, "IE", "Intermodal Express" },
                    { 25, "IM", "Intermodal Mini" },
                    { 26, "IP", "Intermodal Piggyback" },
                    { 27, "IX", "Intermodal Extended" },
                    { 28, "LC", "Less than Container Load" },
                    { 29, "LS", "Less than Carload, Same Route" },
                    { 30, "LT", "LTL with Contract Carrier" },
                    { 31, "ML", "Mail" },
                    { 32, "TP", "Tonnage Proration" },
                    { 33, "IF", "Intermodal Foreign" },
                    { 34, "IS", "Intermodal Same Route" },
                    { 35, "IT", "Intermodal Triple Route" },
                    { 36, "XR", "Expedited - Road" }
                });

            // Plain, non-unique indexes on the free-text EDI_CODE columns, so many rows may share
            // one code while lookups by code can still use an index.
            migrationBuilder.CreateIndex(
                name: "I_T_CLEARANCE_EDI_CODE",
                schema: "dbo",
                table: "T_CLEARANCE",
                column: "EDI_CODE");

            // Same kind of index on T_CHARGE. Down drops it by name before dropping the column.
            migrationBuilder.CreateIndex(
                name: "I_T_CHARGE_EDI_CODE",
                schema: "dbo",
                table: "T_CHARGE",
                column: "EDI_CODE");

            // Each code table gets a unique index on CODE and another on TSV. Because the CODE
            // index is built after seeding, it checks the rows already present. Every seeded or
            // later inserted CODE must therefore differ from the others in its table, and a
            // repeated code makes the index build or the insert fail.
            migrationBuilder.CreateIndex(
                name: "I_EDI_MODE_OF_TRANSPORT_CODE",
                schema: "dbo",
                table: "T_EDI_MODE_OF_TRANSPORT",
                column: "CODE",
                unique: true);

            // The server gives each row version a new value, so the TSV values are distinct and
            // the unique index accepts them. A row can then be found through its TSV value.
            migrationBuilder.CreateIndex(
                name: "I_T_EDI_MODE_OF_TRANSPORT_TSV",
                schema: "dbo",
                table: "T_EDI_MODE_OF_TRANSPORT",
                column: "TSV",
                unique: true);

            // Unique CODE index for payment conditions, covering the 13 seeded codes.
            migrationBuilder.CreateIndex(
                name: "I_EDI_PAYMENT_CONDITION_CODE",
                schema: "dbo",
                table: "T_EDI_PAYMENT_CONDITION",
                column: "CODE",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "I_T_EDI_PAYMENT_CONDITION_TSV",
                schema: "dbo",
                table: "T_EDI_PAYMENT_CONDITION",
                column: "TSV",
                unique: true);

            // Priority codes "1" to "5" are distinct, so this unique index accepts the seed.
            migrationBuilder.CreateIndex(
                name: "I_EDI_PRIORITY_CODE",
                schema: "dbo",
                table: "T_EDI_PRIORITY",
                column: "CODE",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "I_T_EDI_PRIORITY_TSV",
                schema: "dbo",
                table: "T_EDI_PRIORITY",
                column: "TSV",
                unique: true);

            // Uniqueness here follows SQL Server's padded comparison, so "DF " and "DF" count as
            // the same code.
            migrationBuilder.CreateIndex(
                name: "I_EDI_SERVICE_LEVEL_CODE",
                schema: "dbo",
                table: "T_EDI_SERVICE_LEVEL",
                column: "CODE",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "I_T_EDI_SERVICE_LEVEL_TSV",
                schema: "dbo",
                table: "T_EDI_SERVICE_LEVEL",
                column: "TSV",
                unique: true);

            // Unique CODE index for settlement; the three seeded codes CASH, CHECK and USPS are
            // distinct.
            migrationBuilder.CreateIndex(
                name: "I_EDI_SETTLEMENT_CODE",
                schema: "dbo",
                table: "T_EDI_SETTLEMENT",
                column: "CODE",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "I_T_EDI_SETTLEMENT_TSV",
                schema: "dbo",
                table: "T_EDI_SETTLEMENT",
                column: "TSV",
                unique: true);

            // Covers the 47 transport-mode codes, including the padded single letters.
            migrationBuilder.CreateIndex(
                name: "I_EDI_TRANSPORT_MODE_CODE",
                schema: "dbo",
                table: "T_EDI_TRANSPORT_MODE",
                column: "CODE",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "I_T_EDI_TRANSPORT_MODE_TSV",
                schema: "dbo",
                table: "T_EDI_TRANSPORT_MODE",
                column: "TSV",
                unique: true);

            // Unique CODE index for transport type; a new row must use a code not already in this
            // table.
            migrationBuilder.CreateIndex(
                name: "I_EDI_TRANSPORT_TYPE_CODE",
                schema: "dbo",
                table: "T_EDI_TRANSPORT_TYPE",
                column: "CODE",
                unique: true);

            // Last TSV index; like the others it is created unique.
            migrationBuilder.CreateIndex(
                name: "I_T_EDI_TRANSPORT_TYPE_TSV",
                schema: "dbo",
                table: "T_EDI_TRANSPORT_TYPE",
                column: "TSV",
                unique: true);

            // The consolidation EDI_CODE index is created last. Down drops it together with the
            // clearance and charge indexes before removing those columns.
            migrationBuilder.CreateIndex(
                name: "I_T_CONSOLIDATION_EDI_CODE",
                schema: "dbo",
                table: "T_CONSOLIDATION",
                column: "EDI_CODE");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down starts with the seven code tables. Dropping a table removes its seed rows,
            // primary key and CODE and TSV indexes, so those indexes need no DropIndex call. No
            // foreign key declared in this migration ties these tables to the consignment or
            // settlement columns, so dropping them first raises no constraint error here.
            migrationBuilder.DropTable(
                name: "T_EDI_MODE_OF_TRANSPORT",
                schema: "dbo");

            // Payment condition rows, including the 13 seeded ones, are removed with the table.
            migrationBuilder.DropTable(
                name: "T_EDI_PAYMENT_CONDITION",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "T_EDI_PRIORITY",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "T_EDI_SERVICE_LEVEL",
                schema: "dbo");

            // Dropping the settlement table leaves T_SETTLEMENT.EDI_SETTLEMENT_ID in place until
            // the column drops below.
            migrationBuilder.DropTable(
                name: "T_EDI_SETTLEMENT",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "T_EDI_TRANSPORT_MODE",
                schema: "dbo");

            // Last code table; the steps after it work on the six tables that Up altered.
            migrationBuilder.DropTable(
                name: "T_EDI_TRANSPORT_TYPE",
                schema: "dbo");

            // The EDI_CODE indexes must go before their columns, because SQL Server refuses to
            // drop a column that an index still depends on.
            migrationBuilder.DropIndex(
                name: "I_T_CLEARANCE_EDI_CODE",
                schema: "dbo",
                table: "T_CLEARANCE");

            migrationBuilder.DropIndex(
                name: "I_T_CHARGE_EDI_CODE",
                schema: "dbo",
                table: "T_CHARGE");

            // Third and last of the indexes on EDI_CODE; the other indexes Up created went with
            // the dropped tables.
            migrationBuilder.DropIndex(
                name: "I_T_CONSOLIDATION_EDI_CODE",
                schema: "dbo",
                table: "T_CONSOLIDATION");

            // Dropping the id columns discards whatever code-table ids rows held. Running Up again
            // brings the columns back with every row NULL.
            migrationBuilder.DropColumn(
                name: "EDI_SETTLEMENT_ID",
                schema: "dbo",
                table: "T_SETTLEMENT");

            // The six consignment columns are dropped one by one, in the same order Up added them.
            migrationBuilder.DropColumn(
                name: "EDI_MODE_OF_TRANSPORT_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT");

            migrationBuilder.DropColumn(
                name: "EDI_PAYMENT_CONDITION_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT");

            migrationBuilder.DropColumn(
                name: "EDI_PRIORITY_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT");

            migrationBuilder.DropColumn(
                name: "EDI_SERVICE_LEVEL_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT");

            migrationBuilder.DropColumn(
                name: "EDI_TRANSPORT_MODE_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT");

            migrationBuilder.DropColumn(
                name: "EDI_TRANSPORT_TYPE_ID",
                schema: "dbo",
                table: "T_CONSIGNMENT");

            // Custodian data stored in T_INVENTORY is lost with these drops, and a later Up does
            // not bring it back.
            migrationBuilder.DropColumn(
                name: "CUSTODIAN_ADDRESS_1",
                schema: "dbo",
                table: "T_INVENTORY");

            migrationBuilder.DropColumn(
                name: "CUSTODIAN_ADDRESS_2",
                schema: "dbo",
                table: "T_INVENTORY");

            migrationBuilder.DropColumn(
                name: "CUSTODIAN_ADDRESS_3",
                schema: "dbo",
                table: "T_INVENTORY");

            migrationBuilder.DropColumn(
                name: "CUSTODIAN_ADDRESS_4",
                schema: "dbo",
                table: "T_INVENTORY");

            migrationBuilder.DropColumn(
                name: "CUSTODIAN_CITY_NAME",
                schema: "dbo",
                table: "T_INVENTORY");

            migrationBuilder.DropColumn(
                name: "CUSTODIAN_CODE",
                schema: "dbo",
                table: "T_INVENTORY");

            // Country, post code and sub-region go the same way, one DropColumn per column.
            migrationBuilder.DropColumn(
                name: "CUSTODIAN_COUNTRY",
                schema: "dbo",
                table: "T_INVENTORY");

            migrationBuilder.DropColumn(
                name: "CUSTODIAN_POST_CODE",
                schema: "dbo",
                table: "T_INVENTORY");

            migrationBuilder.DropColumn(
                name: "CUSTODIAN_SUB_REGION",
                schema: "dbo",
                table: "T_INVENTORY");

            // EDI_CODE can be dropped now that its index is gone; the paired EDI_DESCRIPTION
            // columns never had one.
            migrationBuilder.DropColumn(
                name: "EDI_CODE",
                schema: "dbo",
                table: "T_CLEARANCE");

            migrationBuilder.DropColumn(
                name: "EDI_DESCRIPTION",
                schema: "dbo",
                table: "T_CLEARANCE");

            migrationBuilder.DropColumn(
                name: "EDI_CODE",
                schema: "dbo",
                table: "T_CHARGE");

            migrationBuilder.DropColumn(
                name: "EDI_DESCRIPTION",
                schema: "dbo",
                table: "T_CHARGE");

            migrationBuilder.DropColumn(
                name: "EDI_CODE",
                schema: "dbo",
                table: "T_CONSOLIDATION");

            // Final step. Afterwards the six altered tables have only the columns they had before
            // Up, and none of the seven code tables remain.
            migrationBuilder.DropColumn(
                name: "EDI_DESCRIPTION",
                schema: "dbo",
                table: "T_CONSOLIDATION");
        }
    }
}
