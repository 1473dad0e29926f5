#pragma warning disable CS8981, IDE1006, SA1000, SA1010, SA1001, SA1003, SA1009, SA1516, SA1011, SA1021, SA1019, SA1405, SA1413, SA1623, SA1629, SA1508, SA1200, SA1649, SA1623, SA1514

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Linq.Expressions;

namespace DomainModel.Migrations
{
    /// <summary>
    /// [DataEntitiesContext] [EfSetRabbitMqReset26r1] [SqlServer]
    /// </summary>
    public partial class EfSetRabbitMqReset26r1 : Migration
    {
    }
} // End DomainModel.Migrations
#pragma warning restore CS8981, IDE1006, SA1000, SA1010, SA1001, SA1003, SA1009, SA1516, SA1011, SA1021, SA1019, SA1405, SA1413, SA1623, SA1629, SA1508, SA1200, SA1649, SA1623, SA1514
