using Common.Consts;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Text.Json;
using Common;
using Common.Consts.Administration;
using Common.Consts.Sites;
using Common.Consts.Software;
using Common.Consts.Workflows;
using DomainModel.Migrations.InitData;
using Common.Consts.HollidayCalendars;
using Common.Consts.Events;
using Common.Consts.Financial.Assets;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20210429131725_AddInitData")]

    public partial class AddInitData : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

      

        /// <summary>
        /// Copied once from SitesIds at type initialization, so the seeded main site uses the
        /// shared identifier rather than a new Guid.
        /// </summary>
        public static readonly Guid SiteId = SitesIds.CommandxSiteId;
        /// <summary>
        /// Administration site identifier, taken from SitesIds the same way.
        /// </summary>
        public static readonly Guid SiteAdminId = SitesIds.AdminSiteId;


      
    }
}
