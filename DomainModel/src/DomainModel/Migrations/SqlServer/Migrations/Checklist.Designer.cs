using DomainModel.Migrations.SqlServer;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260820111514_Checklist")]
    partial class Checklist
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder, 1L, 1);

            modelBuilder.HasAnnotation("ProductVersion", "11.0.2");

            modelBuilder.Entity("DomainModel.Storage.Models.ChecklistDepartmentStationEntity", b =>
                {
                    b.Property<int>("ChecklistId")
                        .HasColumnType("int");

                    b.Property<int>("DepartmentStationId")
                        .HasColumnType("int");

                    b.HasKey("ChecklistId", "DepartmentStationId");

                    b.HasIndex("DepartmentStationId");

                    b.HasOne("DomainModel.Storage.Models.ChecklistEntity", "_wcoq")
                        .WithMany("DepartmentStationAssignments")
                        .HasForeignKey("ChecklistId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("DomainModel.Storage.Models.DepartmentStationEntity", "_faigm")
                        .WithMany("_ypaif")
                        .HasForeignKey("DepartmentStationId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("_wcoq");

                    b.Navigation("_faigm");
                });

            modelBuilder.Entity("DomainModel.Storage.Models.ChecklistRoleEntity", b =>
                {
                    b.Property<int>("ChecklistId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.HasKey("ChecklistId", "RoleId");

                    b.HasIndex("RoleId");

                    b.HasOne("DomainModel.Storage.Models.ChecklistEntity", "_wcoq")
                        .WithMany("RoleAssignments")
                        .HasForeignKey("ChecklistId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("DomainModel.Storage.Models.RoleEntity", "_ough")
                        .WithMany("ChecklistRoleAssignments")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("_wcoq");

                    b.Navigation("_ough");
                });

            modelBuilder.Entity("DomainModel.Storage.Models.MissionChecklistStateRoleEntity", b =>
                {
                    b.Property<int>("MissionChecklistStateId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.HasKey("MissionChecklistStateId", "RoleId");

                    b.HasIndex("RoleId");

                    b.HasOne("DomainModel.Storage.Models.MissionChecklistStateEntity", "MissionChecklistState")
                        .WithMany("RoleToCompleteState")
                        .HasForeignKey("MissionChecklistStateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("DomainModel.Storage.Models.RoleEntity", "_ough")
                        .WithMany("MissionChecklistStateRoleAssignments")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("MissionChecklistState");

                    b.Navigation("_ough");
                });
#pragma warning restore 612, 618
        }
    }
}
