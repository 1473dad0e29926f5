using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DomainModel;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class AlterDatabase37 : Migration
    {
    }
}
