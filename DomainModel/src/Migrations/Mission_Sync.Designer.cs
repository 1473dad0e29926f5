#pragma warning disable
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Migrations
{
    public partial class Mission_Sync : Migration
    {
        public Mission_Sync() { }
    }
}
#pragma warning restore
