using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;
using DomainModel.Entity.Table;

#nullable disable

namespace Migrations
{
    public partial class fixpredefinedgroupsid : Migration
    {
    }
}
