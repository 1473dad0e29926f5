#pragma warning disable rspOutOfSyncCompositeKeys // Reports update db context snapshot files is ou of sync for some primary keys.
#pragma warning disable 1591
#pragma warning disable 8632
#pragma warning disable RSP2010
#pragma warning disable RSP2012
#pragma warning disable RSP2017
#pragma warning disable RSP2018
#pragma warning disable RSP3100
#pragma warning disable RSP3150
#pragma warning disable RSP3200
#pragma warning disable RSP3400
#pragma warning disable RSP3500
#pragma warning disable RSP3600
#pragma warning disable RSP3700
#pragma warning disable RSP3800
#pragma warning disable RSP3900
#pragma warning disable RSP4200
#pragma warning disable RSP4300
#pragma warning disable RSP4400
#pragma warning disable RSP4500
#pragma warning disable RSP4600

using System.Linq.Expressions;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class EfCX5_2920_OpenId_UserEmailColumn : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
