using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class AlterDatabase28 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
