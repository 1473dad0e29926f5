using DomainModel.DomainModel.Migrations.Generated;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [Migration("20251205161905_AddMultiELSFields")]
    public partial class AddMultiELSFields : Migration
    {
        /// <summary>
        /// EF Core creates migrations by reflection, so a public parameterless constructor is
        /// required.
        /// </summary>
        public AddMultiELSFields()
        {
        }
    }
}
