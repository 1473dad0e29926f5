using System;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class EfAdded_MessageMissionReceiver : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.10");

            modelBuilder.Entity("DomainModel.ApplicationUserEntity", b =>
                {
                    b.Property<int>("AppURSOShortUserId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("AppURSOShortUserId"));

                    b.Property<int?>("AppURSOActiveRowId")
                        .HasColumnType("int");

                    b.Property<int?>("AppURSOAddedBy")
                        .HasColumnType("int");

                    b.Property<DateTime>("AppURSOAddedDateTime")
                        .HasColumnType("datetime2");

                    b.Property<string>("AppURSODefaultCulture")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSODefaultLanguage")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSODefaultSite")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSODefaultTimeZone")
                        .HasColumnType("nvarchar(64)");

                    b.Property<DateTime?>("AppURSODeletedDateTime")
                        .HasColumnType("datetime2");

                    b.Property<string>("AppURSOEmail")
                        .HasColumnType("nvarchar(255)");

                    b.Property<string>("AppURSOEmailTemp")
                        .HasColumnType("nvarchar(255)");

                    b.Property<string>("AppURSOEmailTempHash")
                        .HasColumnType("nvarchar(128)");

                    b.Property<string>("AppURSOEmailTempSessionHash")
                        .HasColumnType("nvarchar(128)");

                    b.Property<DateTime?>("AppURSOEmailTempValidDateTime")
                        .HasColumnType("datetime2");

                    b.Property<string>("AppURSOFirstName")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOHash")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AppURSOImagePromotePathAbsolute")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AppURSOImagePromotePathRelative")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AppURSOImageThumbPathAbsolute")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AppURSOImageThumbPathRelative")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("AppURSOIsEmailUser")
                        .HasColumnType("bit");

                    b.Property<bool>("AppURSOIsEmailUserTemp")
                        .HasColumnType("bit");

                    b.Property<bool>("AppURSOIsLogin")
                        .HasColumnType("bit");

                    b.Property<bool>("AppURSOIsMessageUser")
                        .HasColumnType("bit");

                    b.Property<bool>("AppURSOIsMessageUserTemp")
                        .HasColumnType("bit");

                    b.Property<bool>("AppURSOIsPhoneUser")
                        .HasColumnType("bit");

                    b.Property<bool>("AppURSOIsPhoneUserTemp")
                        .HasColumnType("bit");

                    b.Property<bool>("AppURSOIsSocialUser")
                        .HasColumnType("bit");

                    b.Property<string>("AppURSOLastName")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOMessagePublic")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOMessagePublicHash")
                        .HasColumnType("nvarchar(64)");

                    b.Property<string>("AppURSOMessageState")
                        .HasColumnType("nvarchar(32)");

                    b.Property<string>("AppURSOMessageUserDevice")
                        .HasColumnType("nvarchar(64)");

                    b.Property<string>("AppURSOMessageUserId")
                        .HasColumnType("nvarchar(1024)");

                    b.Property<string>("AppURSOMessageUserIdTemp")
                        .HasColumnType("nvarchar(128)");

                    b.Property<string>("AppURSOMessageUserIdTempHash")
                        .HasColumnType("nvarchar(128)");

                    b.Property<string>("AppURSOMessageUserIdTempSessionHash")
                        .HasColumnType("nvarchar(64)");

                    b.Property<DateTime?>("AppURSOMessageUserIdTempValidDateTime")
                        .HasColumnType("datetime2");

                    b.Property<string>("AppURSOMessenger")
                        .HasColumnType("nvarchar(64)");

                    b.Property<string>("AppURSOModifiedByIp")
                        .HasColumnType("nvarchar(64)");

                    b.Property<int?>("AppURSOModifiedById")
                        .HasColumnType("int");

                    b.Property<DateTime?>("AppURSOModifiedDateTime")
                        .HasColumnType("datetime2");

                    b.Property<string>("AppURSONativeLanguage")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOPhoneCountry")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOPhoneUser")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOPhoneUserTemp")
                        .HasColumnType("nvarchar(128)");

                    b.Property<string>("AppURSOPhoneUserTempHash")
                        .HasColumnType("nvarchar(128)");

                    b.Property<string>("AppURSOPhoneUserTempSessionHash")
                        .HasColumnType("nvarchar(128)");

                    b.Property<DateTime?>("AppURSOPhoneUserTempValidDateTime")
                        .HasColumnType("datetime2");

                    b.Property<bool>("AppURSOSafetyActive")
                        .HasColumnType("bit");

                    b.Property<string>("AppURSOSafetyByUserId")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("AppURSOSafetyChangedDateTime")
                        .HasColumnType("datetime2");

                    b.Property<string>("AppURSOSafetyMessage")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AppURSOSafetyReasonLocked")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("AppURSOSafetyResetDateTime")
                        .HasColumnType("datetime2");

                    b.Property<int>("AppURSOSafetyResetTimes")
                        .HasColumnType("int");

                    b.Property<string>("AppURSOSafetyToken")
                        .HasColumnType("nvarchar(32)");

                    b.Property<DateTime?>("AppURSOSafetyTokenValidDateTime")
                        .HasColumnType("datetime2");

                    b.Property<string>("AppURSOSocialFacebookId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOSocialGithubId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOSocialGoogleId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOSocialLinkedinId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOSocialMicrosoftId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOSocialWindowsliveId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOSocialXId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("AppURSOState")
                        .HasColumnType("nvarchar(32)");

                    b.Property<string>("AppURSOUserPublic")
                        .HasColumnType("nvarchar(450)");

                    b.Property<int?>("AppURSO_ApplicationContractType")
                        .HasColumnType("int");

                    b.Property<int?>("AppURSO_ApplicationRoleType")
                        .HasColumnType("int");

                    b.Property<bool?>("AppURSO_ApplicationUserWorkingStatus")
                        .HasColumnType("bit");

                    b.HasKey("AppURSOShortUserId");

                    b.ToTable("DA_AURS", (string)null);
                });
#pragma warning restore 612, 618
        }
    }
}
