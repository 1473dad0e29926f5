using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Common;
using Common.Extensions;
using DomainModel;


namespace DomainModel.Migrations
{
    public partial class AlterDatabase14 : Migration
    {
    }
}
