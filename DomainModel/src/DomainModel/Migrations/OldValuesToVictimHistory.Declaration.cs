using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations
{
    public partial class OldValuesToVictimHistory : Migration
    {
    }
}
