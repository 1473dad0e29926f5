using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230804140202_RemoveLandmarkobjectNameSiteIndex")]
    public partial class RemoveLandmarkobjectNameSiteIndex : Migration
    {
    }
}
