using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Data.SqlClient;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class MasterEvents_AddIndex : Migration
    {
    }
}
