using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Data.SqlClient;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250306130945_AddCrmTimelineEvent")]
    public partial class AddCrmTimelineEvent : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        public AddCrmTimelineEvent()
        {
        }
    }
}
