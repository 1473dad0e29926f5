/*
 * Rebuilds the links from resources and resource group templates to administrative department
 * stations, then marks full-synchronization clients as needing an update. Up runs five SQL
 * statements in order. Two deletes empty the link tables, two cross-join inserts refill them, and
 * a final update sets the flag.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260622110928_SetAllAdminDepsAndNeedUpdateForResources")]
    public partial class SetAllAdminDepsAndNeedUpdateForResources : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Clearing the table first means the cross join below starts from empty, so each
            // resource and station pair is written once.
            migrationBuilder.Sql(@"
                DELETE FROM public.""ResourceAdministrativeDepartmentStation"";
            ");

            migrationBuilder.Sql(@"
                DELETE FROM public.""ResourceGroupTemplateAdministrativeDepartmentStation"";
            ");

            // Every resource is paired with every department station whose DeleteDate is null. For
            // example, 3 resources and 4 live stations give 12 rows. SiteId comes from the
            // resource.
            migrationBuilder.Sql(@"
                INSERT INTO public.""ResourceAdministrativeDepartmentStation"" (""SiteId"", ""ResourceId"", ""AdministrativeDepartmentStationId"")
                SELECT
                    r.""SiteId"",
                    r.""Id"" as ""ResourceId"",
                    ds.""Id"" as ""AdministrativeDepartmentStationId""
                FROM public.""Resource"" r
                CROSS JOIN public.""DepartmentStation"" ds
                WHERE ds.""DeleteDate"" IS NULL;
            ");

            // Uses the same pairing as for resources. Each template gets one row per live station,
            // carrying the template's SiteId.
            migrationBuilder.Sql(@"
                INSERT INTO public.""ResourceGroupTemplateAdministrativeDepartmentStation"" (""SiteId"", ""ResourceGroupTemplateId"", ""AdministrativeDepartmentStationId"")
                SELECT
                    rgt.""SiteId"",
                    rgt.""Id"" as ""ResourceGroupTemplateId"",
                    ds.""Id"" as ""AdministrativeDepartmentStationId""
                FROM public.""ResourceGroupTemplate"" rgt
                CROSS JOIN public.""DepartmentStation"" ds
                WHERE ds.""DeleteDate"" IS NULL;
            ");

            // Only clients with FullSynchronization set are flagged. All other rows keep their
            // NeedUpdate value.
            migrationBuilder.Sql(@"
                UPDATE public.""SynchronizationMasterClients""
                SET ""NeedUpdate"" = true
                WHERE ""FullSynchronization"" = true;
            ");
        }

        /// <summary>
        /// Down is empty, so rolling back leaves the rebuilt links and flags as Up left them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
