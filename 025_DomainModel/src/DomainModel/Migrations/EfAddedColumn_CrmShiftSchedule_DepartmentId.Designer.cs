using DomainModel.Abstract;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241023100232_EfAddedColumn_CrmShiftSchedule_DepartmentId")]
    public partial class EfAddedColumn_CrmShiftSchedule_DepartmentId : Migration
    {
    }
}
