using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using DomainModel;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class AwareMappingsRemoveResourceIdIndex : Migration
    {
    }
}
