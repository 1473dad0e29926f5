using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;


namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class AlterDatabase38 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
