/*
 * Exposes two site identifiers from the shared SitesIds constants as static fields of the
 * AddInitData migration class.
 */
using System;
using Microsoft.EntityFrameworkCore;
using static Common.Consts;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Newtonsoft.Json;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250827143353_AddInitData")]
    public partial class AddInitData : Migration
    {
        /// <summary>
        /// Set once from SitesIds when the type initializes, and not read again afterwards.
        /// </summary>
        public static readonly Guid SiteId = SitesIds.CommandxSiteId;
        public static readonly Guid SiteAdminId = SitesIds.AdminSiteId;
    }
}
