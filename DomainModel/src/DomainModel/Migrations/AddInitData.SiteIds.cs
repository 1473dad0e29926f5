/*
 * Gives this migration two static site identifiers, copied from SitesIds when the class is first
 * initialized.
 */
using static Common.Consts;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Text.Json;
using Common;

namespace DomainModel.Migrations
{

    public partial class AddInitData : Migration
    {
      

        /// <summary>
        /// Static readonly, so the value is set once and shared by every instance.
        /// </summary>
        public static readonly Guid SiteId = SitesIds.CommandxSiteId;
        public static readonly Guid SiteAdminId = SitesIds.AdminSiteId;


      
    }
}
