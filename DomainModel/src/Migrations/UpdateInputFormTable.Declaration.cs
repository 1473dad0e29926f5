#pragma warning disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
namespace Migrations
{
    public partial class UpdateInputFormTable : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
