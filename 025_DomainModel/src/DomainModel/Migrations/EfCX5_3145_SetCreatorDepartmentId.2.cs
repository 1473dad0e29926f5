# nullable disable

using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250731144540_20250731144540_EfCX5_3145_SetCreatorDepartmentId")]
    public partial class EfCX5_3145_SetCreatorDepartmentId : Migration
    {
    }
}
