#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class AlterDatabase4 : Migration
    {
    }
}
