/*
 * Gives this migration a fixed site identifier, copied from a shared constant, plus a
 * parameterless constructor that does nothing.
 */
using System;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    public partial class Commander_MissionResourcePersonExtendedProperty : Migration
    {
        /// <summary>
        /// Readonly, so it is set once when the migration is constructed and cannot change
        /// afterwards.
        /// </summary>
        private readonly Guid SiteId = Common.Consts.SitesIds.CommandxSiteId;

        /// <summary>
        /// The field initializer above runs before this empty body.
        /// </summary>
        public Commander_MissionResourcePersonExtendedProperty()
        {
        }
    }
}
