using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CS8501

namespace DomainModel.Migrations
{
    public partial class AlterDatabase27 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
