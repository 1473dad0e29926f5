using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;


#nullable disable



namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20250827143352_InitialDataEntitiesPg")]
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(global::DomainModel.DataEntitiesContext))]
    public partial class InitialDataEntitiesPg : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppSettings",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    Key = table.Column<string>(type: "text", nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppSettings", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "BraneMexLiveApiUser",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    HostName = table.Column<string>(type: "text", nullable: true),
                    Username = table.Column<string>(type: "text", nullable: true),
                    Password = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BraneMexLiveApiUser", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "DaltarixLayerSettings",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    RemainingLicenseCount = table.Column<int>(type: "integer", nullable: false),
                    Radius = table.Column<int>(type: "integer", nullable: false),
                    LastConnectionAttemptSucceeded = table.Column<bool>(type: "boolean", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DaltarixLayerSettings", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "EwsTokenCacheEntities",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    UserId = table.Column<string>(type: "character varying(260)", maxLength: 260, nullable: true),
                    AccountId = table.Column<string>(type: "character varying(260)", maxLength: 260, nullable: true),
                    CacheData = table.Column<byte[]>(type: "bytea", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EwsTokenCacheEntities", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "InputForms",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    FormType = table.Column<int>(type: "integer", nullable: false),
                    FormCategory = table.Column<int>(type: "integer", nullable: false),
                    FormNumber = table.Column<int>(type: "integer", nullable: false),
                    FileName = table.Column<string>(type: "text", nullable: true),
                    RawText = table.Column<string>(type: "text", nullable: true),
                    ConvertedText = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_InputForms", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "LicenseActivation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    LicenseXml = table.Column<string>(type: "text", nullable: true),
                    ActivationXml = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LicenseActivation", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "MANVs",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    MANVDescription = table.Column<string>(type: "text", nullable: true),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    MANV_Einsatznummer = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MANVs", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "MapStreamLayerFeatures",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    RenderType = table.Column<int>(type: "integer", nullable: false),
                    JsonData = table.Column<string>(type: "text", nullable: true),
                    DateDeleted = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapStreamLayerFeatures", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "Site",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Code = table.Column<string>(type: "text", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: false),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    IsTemplate = table.Column<bool>(type: "boolean", nullable: false),
                    IsSystem = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Site", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationConfiguration",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    IsSTOMP = table.Column<bool>(type: "boolean", nullable: false),
                    ConfigurationType = table.Column<int>(type: "integer", nullable: false),
                    ClientName = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: true),
                    QueueUrl = table.Column<string>(type: "text", nullable: true),
                    QueueUsername = table.Column<string>(type: "text", nullable: true),
                    MasterUrl = table.Column<string>(type: "text", nullable: true),
                    MasterUsername = table.Column<string>(type: "text", nullable: true),
                    Port = table.Column<int>(type: "integer", nullable: true),
                    VirtualHost = table.Column<string>(type: "text", nullable: true),
                    MasterSite = table.Column<string>(type: "text", nullable: true),
                    OfflineCheckIntervalInMiliseconds = table.Column<int>(type: "integer", nullable: false, defaultValueSql: "2000"),
                    OfflineCheckTimeoutInMiliseconds = table.Column<int>(type: "integer", nullable: false, defaultValueSql: "2000"),
                    ConnectionEncryptionMode = table.Column<int>(type: "integer", nullable: false),
                    SslServerCaCertificatePath = table.Column<string>(type: "text", nullable: true),
                    SslServerCertificatePath = table.Column<string>(type: "text", nullable: true),
                    SslServerCertificateKeyPath = table.Column<string>(type: "text", nullable: true),
                    SslServerCertificateKeyPassword = table.Column<string>(type: "text", nullable: true),
                    SslCertificatePath = table.Column<string>(type: "text", nullable: true),
                    SslCertificatePassword = table.Column<string>(type: "text", nullable: true),
                    SslCertificateServerName = table.Column<string>(type: "text", nullable: true),
                    SslPort = table.Column<int>(type: "integer", nullable: true),
                    SslServerConnectionEncryptionMode = table.Column<int>(type: "integer", nullable: true),
                    QueuePasswordHash = table.Column<string>(type: "text", nullable: true),
                    QueuePasswordSalt = table.Column<string>(type: "text", nullable: true),
                    MasterPasswordHash = table.Column<string>(type: "text", nullable: true),
                    MasterPasswordSalt = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationConfiguration", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "TelematicsDeviceStatus",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false),
                    AoisIn = table.Column<string>(type: "text", nullable: true),
                    DigitalInputs = table.Column<int>(type: "integer", nullable: true),
                    Event = table.Column<string>(type: "text", nullable: true),
                    GSMRoaming = table.Column<bool>(type: "boolean", nullable: true),
                    EngineOn = table.Column<bool>(type: "boolean", nullable: true),
                    PriveteTime = table.Column<int>(type: "integer", nullable: true),
                    Refuel = table.Column<decimal>(type: "numeric", nullable: true),
                    Fuel = table.Column<decimal>(type: "numeric", nullable: true),
                    BatteryVoltage = table.Column<decimal>(type: "numeric", nullable: true),
                    Longitude = table.Column<double>(type: "double precision", nullable: false),
                    VIN = table.Column<string>(type: "text", nullable: true),
                    Latitude = table.Column<double>(type: "double precision", nullable: false),
                    DistanceAccumulated = table.Column<long>(type: "bigint", nullable: true),
                    DistanceCounter = table.Column<long>(type: "bigint", nullable: true),
                    RPM = table.Column<int>(type: "integer", nullable: true),
                    Speed = table.Column<int>(type: "integer", nullable: true),
                    Heading = table.Column<int>(type: "integer", nullable: true),
                    TrailerTag = table.Column<string>(type: "text", nullable: true),
                    DriverTag = table.Column<string>(type: "text", nullable: true),
                    Time = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    ServiceDeviceID = table.Column<string>(type: "text", nullable: true),
                    VehicleOrDeviceName = table.Column<string>(type: "text", nullable: true),
                    Location = table.Column<string>(type: "text", nullable: true),
                    RegistrationNo = table.Column<string>(type: "text", nullable: true),
                    SiteId = table.Column<string>(type: "text", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TelematicsDeviceStatus", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "AbbreviationDescription",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Abbreviation = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AbbreviationDescription", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AbbreviationDescription_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ActiveDirectoryGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Sid = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    Name = table.Column<string>(type: "character varying(64)", maxLength: 64, nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ActiveDirectoryGroup", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ActiveDirectoryGroup_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ActiveDirectoryGroupCache",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Sid = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    Name = table.Column<string>(type: "character varying(64)", maxLength: 64, nullable: false),
                    ParentSids = table.Column<List<string>>(type: "text[]", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ActiveDirectoryGroupCache", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ActiveDirectoryGroupCache_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ActiveDirectoryUserCache",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Sid = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    Login = table.Column<string>(type: "character varying(64)", maxLength: 64, nullable: false),
                    DisplayName = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    GroupSids = table.Column<List<string>>(type: "text[]", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ActiveDirectoryUserCache", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ActiveDirectoryUserCache_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AlarmDetail",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AlarmDetail", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AlarmDetail_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AlarmKeyword",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Keyword = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    MissionType = table.Column<int>(type: "integer", nullable: false),
                    ImportAsRegularMission = table.Column<bool>(type: "boolean", nullable: false),
                    ShowInELS = table.Column<bool>(type: "boolean", nullable: false),
                    IsLifeInDanger = table.Column<bool>(type: "boolean", nullable: false),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AlarmKeyword", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AlarmKeyword_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ApplicationEventLog",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Date = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    UserModules = table.Column<string>(type: "text", nullable: true),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    IpAddress = table.Column<string>(type: "text", nullable: true),
                    DnsName = table.Column<string>(type: "text", nullable: true),
                    Version = table.Column<string>(type: "text", nullable: true),
                    AvailableMemory = table.Column<string>(type: "text", nullable: true),
                    TotalPhysicalMemory = table.Column<string>(type: "text", nullable: true),
                    Gpu = table.Column<string>(type: "text", nullable: true),
                    NumberOfCpu = table.Column<int>(type: "integer", nullable: false),
                    Cpu = table.Column<string>(type: "text", nullable: true),
                    OperatingSystem = table.Column<string>(type: "text", nullable: true),
                    Message = table.Column<string>(type: "text", nullable: true),
                    Details = table.Column<string>(type: "text", nullable: true),
                    Priority = table.Column<int>(type: "integer", nullable: false),
                    DepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    EventType = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ApplicationEventLog", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ApplicationEventLog_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ApplicationState",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Locked = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ApplicationState", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ApplicationState_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Blacklist",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    EmailAddress = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Blacklist", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Blacklist_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "BranemexAgentStatus",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ServiceTypeEnum = table.Column<int>(type: "integer", nullable: false),
                    IsAlive = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    LastErrorTime = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BranemexAgentStatus", x => x.Id);
                    table.ForeignKey(
                        name: "FK_BranemexAgentStatus_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Checklist",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    MissionKeyword = table.Column<string>(type: "text", nullable: true),
                    Items = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Checklist", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Checklist_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ColorEntity",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: false),
                    Color = table.Column<string>(type: "text", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ColorEntity", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ColorEntity_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CommunicationDevice",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MonitoringId = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    Description = table.Column<string>(type: "text", nullable: true),
                    OPTA = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CommunicationDevice", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CommunicationDevice_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Counties",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Counties", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Counties_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "DatabaseEventLog",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    EventDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    EventCode = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    EventText = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: true),
                    DeadlockGraph = table.Column<string>(type: "xml", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DatabaseEventLog", x => x.Id);
                    table.ForeignKey(
                        name: "FK_DatabaseEventLog_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "DepartmentStation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Abbreviation = table.Column<string>(type: "text", nullable: false),
                    Phone = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    City = table.Column<string>(type: "text", nullable: true),
                    PostCode = table.Column<string>(type: "text", nullable: true),
                    Street = table.Column<string>(type: "text", nullable: true),
                    StreetNumber = table.Column<string>(type: "text", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    IsLeading = table.Column<bool>(type: "boolean", nullable: false),
                    Number = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Order = table.Column<int>(type: "integer", nullable: false),
                    MissionSharingDuration = table.Column<double>(type: "double precision", nullable: false),
                    ExternalMissionOwner = table.Column<bool>(type: "boolean", nullable: false),
                    SharedAccessToExternalMissions = table.Column<bool>(type: "boolean", nullable: false),
                    ParentId = table.Column<Guid>(type: "uuid", nullable: true),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    IsMain = table.Column<bool>(type: "boolean", nullable: false),
                    DepartmentRights = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DepartmentStation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_DepartmentStation_DepartmentStation_ParentId",
                        column: x => x.ParentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_DepartmentStation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "DocumentArchiveProcessingQueue",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DocumentArchiveId = table.Column<Guid>(type: "uuid", nullable: false),
                    ClientName = table.Column<string>(type: "text", nullable: true),
                    IsDirectory = table.Column<bool>(type: "boolean", nullable: false),
                    SenderReceiverType = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DocumentArchiveProcessingQueue", x => x.Id);
                    table.ForeignKey(
                        name: "FK_DocumentArchiveProcessingQueue_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Email",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    EmailAddress = table.Column<string>(type: "text", nullable: true),
                    SenderIdentification = table.Column<string>(type: "text", nullable: true),
                    EmailConfigurationType = table.Column<int>(type: "integer", nullable: false),
                    ConfigurationProps = table.Column<string>(type: "text", nullable: true),
                    InboxServer = table.Column<string>(type: "text", nullable: true),
                    InboxServerPort = table.Column<string>(type: "text", nullable: true),
                    InboxUser = table.Column<string>(type: "text", nullable: true),
                    InboxPassword = table.Column<string>(type: "text", nullable: true),
                    InboxPasswordSalt = table.Column<string>(type: "text", nullable: true),
                    SMTPServer = table.Column<string>(type: "text", nullable: true),
                    SMTPServerPort = table.Column<string>(type: "text", nullable: true),
                    SMTPUser = table.Column<string>(type: "text", nullable: true),
                    SMTPPassword = table.Column<string>(type: "text", nullable: true),
                    SMTPPasswordSalt = table.Column<string>(type: "text", nullable: true),
                    InboxSecureSocketOption = table.Column<int>(type: "integer", nullable: false),
                    SMTPSecureSocketOption = table.Column<int>(type: "integer", nullable: false),
                    InboxServerType = table.Column<int>(type: "integer", nullable: false, defaultValueSql: "2"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Email", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Email_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ExtendedProperty",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Module = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    StringSeperatedValues = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ExtendedProperty", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ExtendedProperty_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectCategory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    ParentId = table.Column<Guid>(type: "uuid", nullable: true),
                    Order = table.Column<int>(type: "integer", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectCategory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectCategory_LandmarkObjectCategory_ParentId",
                        column: x => x.ParentId,
                        principalTable: "LandmarkObjectCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LandmarkObjectCategory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectDocumentType",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectDocumentType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectDocumentType_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectManagerTaskNoteHint",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectManagerTaskNoteHint", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectManagerTaskNoteHint_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LardisConfiguration",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    IP = table.Column<string>(type: "character varying(20)", maxLength: 20, nullable: true),
                    Port = table.Column<int>(type: "integer", nullable: false),
                    LogFileName = table.Column<string>(type: "text", nullable: true),
                    MaxHorizontalPositionUncertainly = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LardisConfiguration", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LardisConfiguration_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Logo",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    LogoImage = table.Column<byte[]>(type: "bytea", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Logo", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Logo_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapPredefinedLayer",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Url = table.Column<string>(type: "text", nullable: true),
                    FileName = table.Column<string>(type: "text", nullable: true),
                    PortalItemId = table.Column<string>(type: "text", nullable: true),
                    GroupId = table.Column<Guid>(type: "uuid", nullable: true),
                    LayerType = table.Column<int>(type: "integer", nullable: false),
                    LoadAutomaticallyOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    LayerProcessingStatus = table.Column<int>(type: "integer", nullable: true),
                    OfflineMapsServerFileName = table.Column<string>(type: "text", nullable: true),
                    Visible = table.Column<bool>(type: "boolean", nullable: true),
                    VisibleSublayers = table.Column<string>(type: "text", nullable: true),
                    ArcGISOnlineLayerType = table.Column<string>(type: "text", nullable: true),
                    LayerFromUrlType = table.Column<int>(type: "integer", nullable: true),
                    HydrantsLayerType = table.Column<int>(type: "integer", nullable: true),
                    GridLayerType = table.Column<int>(type: "integer", nullable: true),
                    IsCockpitLayer = table.Column<bool>(type: "boolean", nullable: false),
                    UrlLayerType = table.Column<string>(type: "text", nullable: true),
                    UserName = table.Column<string>(type: "text", nullable: true),
                    Password = table.Column<string>(type: "text", nullable: true),
                    PasswordSalt = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapPredefinedLayer", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapPredefinedLayer_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapPredefinedLayerGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ParentId = table.Column<Guid>(type: "uuid", nullable: true),
                    LoadAutomaticallyOnMap = table.Column<bool>(type: "boolean", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapPredefinedLayerGroup", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapPredefinedLayerGroup_MapPredefinedLayerGroup_ParentId",
                        column: x => x.ParentId,
                        principalTable: "MapPredefinedLayerGroup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MapPredefinedLayerGroup_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageReceiverGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Abbreviation = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageReceiverGroup", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageReceiverGroup_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionPriority",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Color = table.Column<int>(type: "integer", nullable: false),
                    CssClass = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionPriority", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionPriority_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceStaticMapPositionHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceStaticMapPositionHistory", x => x.Id);
                    table.CheckConstraint("CHK_MissionResourceStaticMapPositionHistory_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_MissionResourceStaticMapPositionHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MobileDevice",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Udid = table.Column<string>(type: "text", nullable: true),
                    Imei = table.Column<string>(type: "text", nullable: true),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    SyncTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MobileDevice", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MobileDevice_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Picture",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Image = table.Column<byte[]>(type: "bytea", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Picture", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Picture_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PredefinedEnforcementContact",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Phone = table.Column<string>(type: "text", nullable: true),
                    RoleName = table.Column<string>(type: "text", nullable: true),
                    ExternalContact = table.Column<string>(type: "text", nullable: true),
                    Type = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PredefinedEnforcementContact", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PredefinedEnforcementContact_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PredefinedResourceImportTypeMapping",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    MappingJson = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PredefinedResourceImportTypeMapping", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PredefinedResourceImportTypeMapping_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "RadioChannel",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Description = table.Column<string>(type: "text", nullable: true),
                    GroupName = table.Column<string>(type: "text", nullable: true),
                    Explanation = table.Column<string>(type: "text", nullable: true),
                    Type = table.Column<int>(type: "integer", nullable: false),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RadioChannel", x => x.Id);
                    table.ForeignKey(
                        name: "FK_RadioChannel_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ReceivedDocumentArchiveSynchronizationEvent",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Chunk = table.Column<byte[]>(type: "bytea", nullable: true),
                    FileId = table.Column<Guid>(type: "uuid", nullable: false),
                    Order = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReceivedDocumentArchiveSynchronizationEvent", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ReceivedDocumentArchiveSynchronizationEvent_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Report",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    LayoutData = table.Column<string>(type: "text", nullable: true),
                    DisplayName = table.Column<string>(type: "text", nullable: true),
                    MainReport = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: true),
                    IsDefault = table.Column<bool>(type: "boolean", nullable: false),
                    IsVisible = table.Column<bool>(type: "boolean", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    SkipInitialSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Report", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Report_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourceGroupNameHint",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceGroupNameHint", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceGroupNameHint_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourceTelemetryData",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    TelemetryId = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    TelemetryDataJson = table.Column<string>(type: "text", nullable: false),
                    AlarmState = table.Column<bool>(type: "boolean", nullable: false),
                    Roll = table.Column<double>(type: "double precision", nullable: true),
                    Yaw = table.Column<double>(type: "double precision", nullable: true),
                    Pitch = table.Column<double>(type: "double precision", nullable: true),
                    VitalDataStatus = table.Column<int>(type: "integer", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceTelemetryData", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceTelemetryData_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourceView",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: false),
                    FMSStatuses = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceView", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceView_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Role",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    ShortDescription = table.Column<string>(type: "text", nullable: true),
                    Functions = table.Column<int>(type: "integer", nullable: false),
                    MissionRights = table.Column<int>(type: "integer", nullable: false),
                    MessageTasksRights = table.Column<int>(type: "integer", nullable: false),
                    MissionTemplateRights = table.Column<int>(type: "integer", nullable: false),
                    MissionElsRights = table.Column<int>(type: "integer", nullable: false),
                    OrganogramRights = table.Column<int>(type: "integer", nullable: false),
                    OrganogramTemplateRights = table.Column<int>(type: "integer", nullable: false),
                    ResourceManagementFireRights = table.Column<int>(type: "integer", nullable: false),
                    ResourceManagementUsarRights = table.Column<int>(type: "integer", nullable: false),
                    ResourceManagementEmsRights = table.Column<int>(type: "integer", nullable: false),
                    ResourceManagementPoliceRights = table.Column<int>(type: "integer", nullable: false),
                    ResourceManagementArmyRights = table.Column<int>(type: "integer", nullable: false),
                    ResourceManagementOtherRights = table.Column<int>(type: "integer", nullable: false),
                    ResourceManagementAllRights = table.Column<int>(type: "integer", nullable: false),
                    VictimsRights = table.Column<int>(type: "integer", nullable: false),
                    StationCockpitRights = table.Column<int>(type: "integer", nullable: false),
                    CockpitRights = table.Column<int>(type: "integer", nullable: false),
                    TacticalMapRights = table.Column<int>(type: "integer", nullable: false),
                    SymbolToolboxRights = table.Column<int>(type: "integer", nullable: false),
                    CRMRights = table.Column<int>(type: "integer", nullable: false),
                    SimulatorRights = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectOverviewRights = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectBasicDataRights = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectContactsRights = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectFireDepartmentRights = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectPreventiveFpRights = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectRescueRights = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectHazardsRights = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectDocumentsRights = table.Column<int>(type: "integer", nullable: false),
                    MessageTasksAllowedRecipientsRights = table.Column<int>(type: "integer", nullable: false),
                    OverviewFilterRights = table.Column<int>(type: "integer", nullable: false),
                    Description = table.Column<string>(type: "text", nullable: true),
                    OutboxEmail = table.Column<string>(type: "text", nullable: true),
                    InboxEmail = table.Column<string>(type: "text", nullable: true),
                    EmailServer = table.Column<string>(type: "text", nullable: true),
                    EmailServerPort = table.Column<string>(type: "text", nullable: true),
                    EmailUser = table.Column<string>(type: "text", nullable: true),
                    EmailPassword = table.Column<string>(type: "text", nullable: true),
                    EmailPasswordSalt = table.Column<string>(type: "text", nullable: true),
                    EmailSecureSocketOption = table.Column<int>(type: "integer", nullable: false),
                    EmailServerType = table.Column<int>(type: "integer", nullable: true),
                    Deactivated = table.Column<bool>(type: "boolean", nullable: false),
                    DocumentArchiveRights = table.Column<int>(type: "integer", nullable: false),
                    SevereWeatherRights = table.Column<int>(type: "integer", nullable: false),
                    SiteRights = table.Column<int>(type: "integer", nullable: false),
                    DefaultResourceService = table.Column<int>(type: "integer", nullable: true),
                    Color = table.Column<int>(type: "integer", nullable: true),
                    DorbevexId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    SessionExpirationThresholdInSeconds = table.Column<int>(type: "integer", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Role", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Role_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SiteSetting",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Key = table.Column<string>(type: "text", nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SiteSetting", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SiteSetting_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SpecialEquipment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: true),
                    UnitOfMeasure = table.Column<string>(type: "text", nullable: true),
                    AdditionalInfo = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SpecialEquipment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SpecialEquipment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Symbol",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SymbolName = table.Column<string>(type: "character varying(200)", maxLength: 200, nullable: false),
                    SymbolCategoryEnum = table.Column<int>(type: "integer", nullable: false),
                    IsResourceBaseSymbol = table.Column<bool>(type: "boolean", nullable: false),
                    IsMissionSymbol = table.Column<bool>(type: "boolean", nullable: false),
                    HasLabel = table.Column<bool>(type: "boolean", nullable: false),
                    SymbolXmlNotCompressed = table.Column<string>(type: "text", nullable: true),
                    SymbolXmlCompressed = table.Column<string>(type: "text", nullable: true),
                    Image = table.Column<byte[]>(type: "bytea", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    SkipInitialSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    PredefinedSymbol = table.Column<int>(type: "integer", nullable: true),
                    SymbolRenderer = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Symbol", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Symbol_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SymbolDefinitions",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: false),
                    FeatureKey = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: true),
                    DateLastGenerated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    SymbolType = table.Column<int>(type: "integer", nullable: false),
                    ECategory = table.Column<int>(type: "integer", nullable: true),
                    EPredefinedSymbol = table.Column<int>(type: "integer", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SymbolDefinitions", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SymbolDefinitions_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationClient",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    LastSynchronizedGlobalEventId = table.Column<Guid>(type: "uuid", nullable: true),
                    UseDepartmentMissionAccess = table.Column<bool>(type: "boolean", nullable: false),
                    OnlyActiveMissionSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    AllowElsMissionSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    IsAlwaysOffline = table.Column<bool>(type: "boolean", nullable: false),
                    State = table.Column<int>(type: "integer", nullable: false),
                    SynchronizationQueueName = table.Column<string>(type: "text", nullable: true),
                    LastQueueBrokerDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationClient", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationClient_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationClientMissions",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    State = table.Column<int>(type: "integer", nullable: false),
                    LastSynchronizedEventId = table.Column<Guid>(type: "uuid", nullable: true),
                    SynchronizationQueueName = table.Column<string>(type: "text", nullable: true),
                    IsMessageSynchronizationEnabled = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationClientMissions", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationClientMissions_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationMaster",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    State = table.Column<int>(type: "integer", nullable: false),
                    LastQueueBrokerDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationMaster", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationMaster_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationMasterClients",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    isAlwaysOffline = table.Column<bool>(type: "boolean", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: true),
                    LastClientNotificationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LastSynchronizedGlobalEventId = table.Column<Guid>(type: "uuid", nullable: true),
                    OnlyActiveMissionSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    LastPublishedGlobalEventDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    AllowElsMissionSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    EventsGenerationMode = table.Column<int>(type: "integer", nullable: false),
                    FullSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    UseDepartmentMissionAccess = table.Column<bool>(type: "boolean", nullable: false),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    VersionNumber = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationMasterClients", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterClients_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "TranslationOverwrites",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    TranslationLabel = table.Column<string>(type: "text", nullable: true),
                    TranslationDescription = table.Column<string>(type: "text", nullable: true),
                    TranslationValue = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TranslationOverwrites", x => x.Id);
                    table.ForeignKey(
                        name: "FK_TranslationOverwrites_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "User",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Phone = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: true),
                    Name = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: false),
                    Initials = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: true),
                    TransponderId = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: true),
                    BarcodeId = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: true),
                    Email = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: true),
                    ClientName = table.Column<string>(type: "text", nullable: true),
                    Password = table.Column<string>(type: "text", nullable: true),
                    Salt = table.Column<string>(type: "text", nullable: true),
                    AccountDeactivated = table.Column<bool>(type: "boolean", nullable: false),
                    IsAccountDeactivatedAutomatically = table.Column<bool>(type: "boolean", nullable: false),
                    CannotChangePassword = table.Column<bool>(type: "boolean", nullable: false),
                    LoginBypassActiveDirectory = table.Column<bool>(type: "boolean", nullable: false),
                    ChangePasswordByQuestion = table.Column<bool>(type: "boolean", nullable: false),
                    Question = table.Column<string>(type: "text", nullable: true),
                    Answer = table.Column<string>(type: "text", nullable: true),
                    Culture = table.Column<string>(type: "text", nullable: true),
                    Image = table.Column<byte[]>(type: "bytea", nullable: true),
                    Rank = table.Column<string>(type: "text", nullable: true),
                    BusinessId = table.Column<string>(type: "text", nullable: true),
                    MustChangePassword = table.Column<bool>(type: "boolean", nullable: false),
                    ActiveDirectoryLogin = table.Column<string>(type: "text", nullable: true),
                    ActiveDirectorySid = table.Column<string>(type: "text", nullable: true),
                    ActiveDirectoryGuid = table.Column<Guid>(type: "uuid", nullable: true),
                    LicenseOrganization = table.Column<int>(type: "integer", nullable: true),
                    LicenseScenarioLevel = table.Column<int>(type: "integer", nullable: true),
                    LicenseGeomapsLevel = table.Column<int>(type: "integer", nullable: true),
                    TypeOfUser = table.Column<int>(type: "integer", nullable: false),
                    AdministratorUserSubtype = table.Column<int>(type: "integer", nullable: true),
                    NewElsView = table.Column<bool>(type: "boolean", nullable: false),
                    SkipInitialSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    ExpirationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    InvalidLoginAttempts = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_User", x => x.Id);
                    table.CheckConstraint("CHK_User_AdministratorUserSubtype", "(((\"AdministratorUserSubtype\" IS NULL) OR ((\"AdministratorUserSubtype\" IS NOT NULL) AND (\"TypeOfUser\" = 1))))");
                    table.ForeignKey(
                        name: "FK_User_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VictimDiagnoseHint",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimDiagnoseHint", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimDiagnoseHint_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VictimObservationHint",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimObservationHint", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimObservationHint_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VictimParameters",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    HBlutdruck = table.Column<int>(type: "integer", nullable: true),
                    LBlutdruck = table.Column<int>(type: "integer", nullable: true),
                    Pulse = table.Column<int>(type: "integer", nullable: true),
                    Temperature = table.Column<double>(type: "double precision", nullable: true),
                    BloodSugar = table.Column<double>(type: "double precision", nullable: true),
                    RespiratoryRate = table.Column<int>(type: "integer", nullable: true),
                    OxygenSaturation = table.Column<int>(type: "integer", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimParameters", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimParameters_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VictimTelemetryData",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    TelemetryId = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: false),
                    TelemetryDataJson = table.Column<string>(type: "text", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimTelemetryData", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimTelemetryData_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VictimTriageLocation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    Order = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimTriageLocation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimTriageLocation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VideoStreamUrl",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Url = table.Column<string>(type: "text", nullable: true),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    CanSwitchCamera = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VideoStreamUrl", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VideoStreamUrl_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "UserTypeActiveDirectoryGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    UserType = table.Column<int>(type: "integer", nullable: false),
                    AdministratorUserSubtype = table.Column<int>(type: "integer", nullable: true),
                    ActiveDirectoryGroupId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserTypeActiveDirectoryGroup", x => x.Id);
                    table.CheckConstraint("CHK_UserTypeActiveDirectoryGroup_AdministratorUserSubtype", "(((\"AdministratorUserSubtype\" IS NULL) OR ((\"AdministratorUserSubtype\" IS NOT NULL) AND (\"UserType\" = 1))))");
                    table.ForeignKey(
                        name: "FK_UserTypeActiveDirectoryGroup_ActiveDirectoryGroup_ActiveDir~",
                        column: x => x.ActiveDirectoryGroupId,
                        principalTable: "ActiveDirectoryGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserTypeActiveDirectoryGroup_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "District",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CountyId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_District", x => x.Id);
                    table.ForeignKey(
                        name: "FK_District_Counties_CountyId",
                        column: x => x.CountyId,
                        principalTable: "Counties",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_District_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "DepartmentSetting",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    Key = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DepartmentSetting", x => x.Id);
                    table.ForeignKey(
                        name: "FK_DepartmentSetting_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_DepartmentSetting_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "DepartmentStationActiveDirectoryGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    ActiveDirectoryGroupId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DepartmentStationActiveDirectoryGroup", x => x.Id);
                    table.ForeignKey(
                        name: "FK_DepartmentStationActiveDirectoryGroup_ActiveDirectoryGroup_~",
                        column: x => x.ActiveDirectoryGroupId,
                        principalTable: "ActiveDirectoryGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_DepartmentStationActiveDirectoryGroup_DepartmentStation_Dep~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_DepartmentStationActiveDirectoryGroup_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "DocumentArchiveShare",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    HasFullAccess = table.Column<bool>(type: "boolean", nullable: false),
                    IsDirectory = table.Column<bool>(type: "boolean", nullable: false),
                    DocumentArchiveId = table.Column<Guid>(type: "uuid", nullable: false),
                    InheritedFrom = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DocumentArchiveShare", x => x.Id);
                    table.ForeignKey(
                        name: "FK_DocumentArchiveShare_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_DocumentArchiveShare_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Filter",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Definition = table.Column<string>(type: "text", nullable: true),
                    Type = table.Column<int>(type: "integer", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Filter", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Filter_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Filter_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationClientAvailableDepartmentStation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationClientAvailableDepartmentStation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationClientAvailableDepartmentStation_DepartmentS~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SynchronizationClientAvailableDepartmentStation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapPredefinedLayerGroupLayer",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MapPredefinedLayerGroupId = table.Column<Guid>(type: "uuid", nullable: false),
                    MapPredefinedLayerId = table.Column<Guid>(type: "uuid", nullable: false),
                    Order = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapPredefinedLayerGroupLayer", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapPredefinedLayerGroupLayer_MapPredefinedLayerGroup_MapPre~",
                        column: x => x.MapPredefinedLayerGroupId,
                        principalTable: "MapPredefinedLayerGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapPredefinedLayerGroupLayer_MapPredefinedLayer_MapPredefin~",
                        column: x => x.MapPredefinedLayerId,
                        principalTable: "MapPredefinedLayer",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapPredefinedLayerGroupLayer_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MobileDeviceDepartment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MobileDeviceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MobileDeviceDepartment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MobileDeviceDepartment_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MobileDeviceDepartment_MobileDevice_MobileDeviceId",
                        column: x => x.MobileDeviceId,
                        principalTable: "MobileDevice",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MobileDeviceDepartment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageReceiverGroupMember",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MessageReceiverGroupId = table.Column<Guid>(type: "uuid", nullable: false),
                    Email = table.Column<string>(type: "text", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageReceiverGroupMember", x => x.Id);
                    table.CheckConstraint("CHK_MessageReceiverGroupMember_NonEmpty", "(((\"Email\" IS NOT NULL) OR (\"RoleId\" IS NOT NULL)))");
                    table.ForeignKey(
                        name: "FK_MessageReceiverGroupMember_DepartmentStation_DepartmentStat~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageReceiverGroupMember_MessageReceiverGroup_MessageRece~",
                        column: x => x.MessageReceiverGroupId,
                        principalTable: "MessageReceiverGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageReceiverGroupMember_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageReceiverGroupMember_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageType",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    Priority = table.Column<int>(type: "integer", nullable: false),
                    Direction = table.Column<int>(type: "integer", nullable: true),
                    TransportWay = table.Column<int>(type: "integer", nullable: true),
                    Status = table.Column<int>(type: "integer", nullable: true),
                    Accuracy = table.Column<int>(type: "integer", nullable: true),
                    Color = table.Column<int>(type: "integer", nullable: false),
                    IsDefaultForDiary = table.Column<bool>(type: "boolean", nullable: false),
                    IsNote = table.Column<bool>(type: "boolean", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    VisibleInDiaryMode = table.Column<bool>(type: "boolean", nullable: false),
                    VisibleInNormalMode = table.Column<bool>(type: "boolean", nullable: false),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    DefaultSenderRoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageType_Role_DefaultSenderRoleId",
                        column: x => x.DefaultSenderRoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageType_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "RoleActiveDirectoryGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    ActiveDirectoryGroupId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RoleActiveDirectoryGroup", x => x.Id);
                    table.ForeignKey(
                        name: "FK_RoleActiveDirectoryGroup_ActiveDirectoryGroup_ActiveDirecto~",
                        column: x => x.ActiveDirectoryGroupId,
                        principalTable: "ActiveDirectoryGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_RoleActiveDirectoryGroup_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_RoleActiveDirectoryGroup_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "RoleDepartmentStation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RoleDepartmentStation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_RoleDepartmentStation_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_RoleDepartmentStation_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_RoleDepartmentStation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectType",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CategoryId = table.Column<Guid>(type: "uuid", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: true),
                    SystemType = table.Column<int>(type: "integer", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: false),
                    SkipInitialSynchronization = table.Column<bool>(type: "boolean", nullable: false),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectType_LandmarkObjectCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "LandmarkObjectCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LandmarkObjectType_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectType_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "OrganogramAreaPredefinedData",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Abbreviation = table.Column<string>(type: "text", nullable: true),
                    OrganogramAbbreviationType = table.Column<int>(type: "integer", nullable: false),
                    RadioCall = table.Column<string>(type: "text", nullable: true),
                    StagingLeadingChannel = table.Column<string>(type: "text", nullable: true),
                    SectorLeadingChannel = table.Column<string>(type: "text", nullable: true),
                    PhoneNumber = table.Column<string>(type: "text", nullable: true),
                    Fax = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    Information = table.Column<string>(type: "text", nullable: true),
                    MobilePhoneNumber = table.Column<string>(type: "text", nullable: true),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    RadioChannelId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OrganogramAreaPredefinedData", x => x.Id);
                    table.ForeignKey(
                        name: "FK_OrganogramAreaPredefinedData_DepartmentStation_DepartmentSt~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_OrganogramAreaPredefinedData_RadioChannel_RadioChannelId",
                        column: x => x.RadioChannelId,
                        principalTable: "RadioChannel",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_OrganogramAreaPredefinedData_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_OrganogramAreaPredefinedData_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "ResourceType",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Type = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    Description = table.Column<string>(type: "text", nullable: true),
                    RequiredResourceLeaderCount = table.Column<int>(type: "integer", nullable: false),
                    RequiredGroupLeaderCount = table.Column<int>(type: "integer", nullable: false),
                    RequiredStaffCount = table.Column<int>(type: "integer", nullable: false),
                    ServiceType = table.Column<int>(type: "integer", nullable: false),
                    SymbolKey = table.Column<string>(type: "text", nullable: true),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    SymbolBrush = table.Column<string>(type: "text", nullable: true),
                    SymbolGroup = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceType_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceType_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationMasterClientDepartmentStation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SynchronizationMasterClientId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationMasterClientDepartmentStation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterClientDepartmentStation_DepartmentStat~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterClientDepartmentStation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterClientDepartmentStation_Synchronizatio~",
                        column: x => x.SynchronizationMasterClientId,
                        principalTable: "SynchronizationMasterClients",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SecurityToken",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    LastWebSocketKey = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SecurityToken", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SecurityToken_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SecurityToken_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SecurityToken_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "UserDepartmentStation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    IsMain = table.Column<bool>(type: "boolean", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserDepartmentStation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_UserDepartmentStation_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserDepartmentStation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserDepartmentStation_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "UserRefreshToken",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Token = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    ExpirationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserRefreshToken", x => x.Id);
                    table.ForeignKey(
                        name: "FK_UserRefreshToken_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserRefreshToken_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "UserResourceRole",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserResourceRole", x => x.Id);
                    table.ForeignKey(
                        name: "FK_UserResourceRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserResourceRole_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserResourceRole_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "UserRole",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    IsMain = table.Column<bool>(type: "boolean", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserRole", x => x.Id);
                    table.ForeignKey(
                        name: "FK_UserRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_UserRole_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserRole_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "UserSetting",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    Key = table.Column<string>(type: "text", nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserSetting", x => x.Id);
                    table.ForeignKey(
                        name: "FK_UserSetting_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserSetting_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "City",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ZipCode = table.Column<string>(type: "text", nullable: true),
                    CountyId = table.Column<Guid>(type: "uuid", nullable: true),
                    DistrictId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_City", x => x.Id);
                    table.ForeignKey(
                        name: "FK_City_Counties_CountyId",
                        column: x => x.CountyId,
                        principalTable: "Counties",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_City_District_DistrictId",
                        column: x => x.DistrictId,
                        principalTable: "District",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_City_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "DistrictDistance",
                columns: table => new
                {
                    DistrictOneId = table.Column<Guid>(type: "uuid", nullable: false),
                    DistrictTwoId = table.Column<Guid>(type: "uuid", nullable: false),
                    DistanceTime = table.Column<TimeSpan>(type: "interval", nullable: false),
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DistrictDistance", x => new { x.DistrictOneId, x.DistrictTwoId });
                    table.ForeignKey(
                        name: "FK_DistrictDistance_District_DistrictOneId",
                        column: x => x.DistrictOneId,
                        principalTable: "District",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_DistrictDistance_District_DistrictTwoId",
                        column: x => x.DistrictTwoId,
                        principalTable: "District",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_DistrictDistance_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Mission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    EndDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    YearId = table.Column<int>(type: "integer", nullable: true),
                    GlobalYearId = table.Column<int>(type: "integer", nullable: true),
                    ExternalYear = table.Column<int>(type: "integer", nullable: true),
                    ExternalYearId = table.Column<int>(type: "integer", nullable: true),
                    AlarmDefinition = table.Column<string>(type: "text", nullable: true),
                    AlarmDetail = table.Column<string>(type: "text", nullable: true),
                    AlarmKeyword = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    DispatchNumber = table.Column<string>(type: "text", nullable: true),
                    IsLocked = table.Column<bool>(type: "boolean", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MissionState = table.Column<int>(type: "integer", nullable: false),
                    ReporterContactPerson = table.Column<string>(type: "text", nullable: true),
                    Contact = table.Column<string>(type: "text", nullable: true),
                    SituationReported = table.Column<string>(type: "text", nullable: true),
                    SituationObserved = table.Column<string>(type: "text", nullable: true),
                    OperationIsChargeable = table.Column<bool>(type: "boolean", nullable: false),
                    RecordPayer = table.Column<string>(type: "text", nullable: true),
                    MaterialNeeded = table.Column<string>(type: "text", nullable: true),
                    ExpectedOperationDuration = table.Column<string>(type: "text", nullable: true),
                    ClosingReport = table.Column<bool>(type: "boolean", nullable: false),
                    MaxTimeFireInMinutes = table.Column<int>(type: "integer", nullable: true),
                    MaxTimeUsarInMinutes = table.Column<int>(type: "integer", nullable: true),
                    MaxTimeEMSInMinutes = table.Column<int>(type: "integer", nullable: true),
                    MaxTimePoliceInMinutes = table.Column<int>(type: "integer", nullable: true),
                    MaxTimeArmyInMinutes = table.Column<int>(type: "integer", nullable: true),
                    MaxTimeOtherInMinutes = table.Column<int>(type: "integer", nullable: true),
                    Street = table.Column<string>(type: "text", nullable: true),
                    StreetNumber = table.Column<string>(type: "text", nullable: true),
                    PostCode = table.Column<string>(type: "text", nullable: true),
                    City = table.Column<string>(type: "text", nullable: true),
                    ObjectType = table.Column<string>(type: "text", nullable: true),
                    MissionType = table.Column<int>(type: "integer", nullable: false),
                    MissionCategory = table.Column<int>(type: "integer", nullable: false),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    AdditionalInformation = table.Column<string>(type: "text", nullable: true),
                    ObjectName = table.Column<string>(type: "text", nullable: true),
                    ObjectId = table.Column<string>(type: "text", nullable: true),
                    MissionShareStatus = table.Column<int>(type: "integer", nullable: false),
                    MissionCreateRowVersion = table.Column<byte[]>(type: "bytea", nullable: true),
                    IsElsTakenover = table.Column<bool>(type: "boolean", nullable: false),
                    PriorityId = table.Column<Guid>(type: "uuid", nullable: true),
                    DistrictId = table.Column<Guid>(type: "uuid", nullable: true),
                    CreatorUserId = table.Column<Guid>(type: "uuid", nullable: false),
                    PoliceOrganogramDepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    MainDepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    CreatorDepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    LockedByUserId = table.Column<Guid>(type: "uuid", nullable: true),
                    CrisisAlarmEnum = table.Column<int>(type: "integer", nullable: false),
                    CrisisAlarmDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    PressConferenceAlarmLocation = table.Column<string>(type: "text", nullable: true),
                    PressConferenceAlarmDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ExternalTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Region = table.Column<string>(type: "text", nullable: true),
                    Municipality = table.Column<string>(type: "text", nullable: true),
                    Country = table.Column<string>(type: "text", nullable: true),
                    County = table.Column<string>(type: "text", nullable: true),
                    ParentMissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsElsBeingTakenover = table.Column<bool>(type: "boolean", nullable: false),
                    IsElsBeingDeleted = table.Column<bool>(type: "boolean", nullable: false),
                    TakeoverDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    HasEnforcementOrganogram = table.Column<bool>(type: "boolean", nullable: false),
                    RIC = table.Column<string>(type: "text", nullable: true),
                    SimulationStartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    SimulationDurationInHours = table.Column<int>(type: "integer", nullable: true),
                    LockDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false, computedColumnSql: "(CASE WHEN \"IsLocked\" = false AND \"DeleteDate\" IS NULL THEN true ELSE false END)", stored: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Mission", x => x.Id);
                    table.CheckConstraint("CHK_Mission_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_Mission_DepartmentStation_CreatorDepartmentId",
                        column: x => x.CreatorDepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Mission_DepartmentStation_MainDepartmentStationId",
                        column: x => x.MainDepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Mission_DepartmentStation_PoliceOrganogramDepartmentId",
                        column: x => x.PoliceOrganogramDepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Mission_District_DistrictId",
                        column: x => x.DistrictId,
                        principalTable: "District",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Mission_MissionPriority_PriorityId",
                        column: x => x.PriorityId,
                        principalTable: "MissionPriority",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Mission_Mission_ParentMissionId",
                        column: x => x.ParentMissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Mission_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Mission_User_CreatorUserId",
                        column: x => x.CreatorUserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Mission_User_LockedByUserId",
                        column: x => x.LockedByUserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MessageSubType",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MessageTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageSubType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageSubType_MessageType_MessageTypeId",
                        column: x => x.MessageTypeId,
                        principalTable: "MessageType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageSubType_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageTypeReceiver",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    IsCc = table.Column<bool>(type: "boolean", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    MessageTypeId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageTypeReceiver", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageTypeReceiver_MessageType_MessageTypeId",
                        column: x => x.MessageTypeId,
                        principalTable: "MessageType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageTypeReceiver_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageTypeReceiver_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PredefinedMessage",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    MessageTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PredefinedMessage", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PredefinedMessage_MessageType_MessageTypeId",
                        column: x => x.MessageTypeId,
                        principalTable: "MessageType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PredefinedMessage_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObject",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ObjectId = table.Column<string>(type: "text", nullable: true),
                    ObjectAutoId = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    OperatingFileNumber = table.Column<string>(type: "text", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    LandmarkObjectTypeId = table.Column<Guid>(type: "uuid", nullable: false),
                    Abbreviation = table.Column<string>(type: "text", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Phone = table.Column<string>(type: "text", nullable: true),
                    Fax = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    City = table.Column<string>(type: "text", nullable: true),
                    PostCode = table.Column<string>(type: "text", nullable: true),
                    StreetAndNumberOrPoi = table.Column<string>(type: "text", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: true),
                    DocumentArchiveFileCategory = table.Column<int>(type: "integer", nullable: true),
                    Notes = table.Column<string>(type: "text", nullable: true),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObject", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObject_LandmarkObjectType_LandmarkObjectTypeId",
                        column: x => x.LandmarkObjectTypeId,
                        principalTable: "LandmarkObjectType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObject_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObject_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Personnel",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    FirstName = table.Column<string>(type: "character varying(50)", maxLength: 50, nullable: false),
                    LastName = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    ResourceTypeId = table.Column<Guid>(type: "uuid", nullable: false),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    HasScba = table.Column<bool>(type: "boolean", nullable: false),
                    ServiceType = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Personnel", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Personnel_ResourceType_ResourceTypeId",
                        column: x => x.ResourceTypeId,
                        principalTable: "ResourceType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Personnel_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Personnel_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Resource",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: false),
                    Abbreviation = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: true),
                    ServiceType = table.Column<int>(type: "integer", nullable: false),
                    ResourceTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    Information = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    LicensePlate = table.Column<string>(type: "text", nullable: true),
                    Station = table.Column<string>(type: "text", nullable: true),
                    DepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    DistrictId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsSingleMissionResource = table.Column<bool>(type: "boolean", nullable: false),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    IsOwnResource = table.Column<bool>(type: "boolean", nullable: false, defaultValueSql: "false"),
                    IsExternal = table.Column<bool>(type: "boolean", nullable: false, defaultValueSql: "false"),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    Phone = table.Column<string>(type: "text", nullable: true),
                    Mobile = table.Column<string>(type: "text", nullable: true),
                    RadioCall = table.Column<string>(type: "text", nullable: true),
                    RadioChannelId = table.Column<Guid>(type: "uuid", nullable: true),
                    FMSStatusEnum = table.Column<int>(type: "integer", nullable: true),
                    FMSStatusDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    FMSStatusSource = table.Column<int>(type: "integer", nullable: false),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MapPositionDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MapPositionSource = table.Column<int>(type: "integer", nullable: false),
                    NominalGroupLeaderCount = table.Column<int>(type: "integer", nullable: false),
                    NominalStaffCount = table.Column<int>(type: "integer", nullable: false),
                    NominalResourceLeaderCount = table.Column<int>(type: "integer", nullable: false),
                    NominalScbaCount = table.Column<int>(type: "integer", nullable: false),
                    SymbolBrush = table.Column<string>(type: "text", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    IsGroupingResource = table.Column<bool>(type: "boolean", nullable: false, defaultValueSql: "false"),
                    GroupingResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsGroupLeadingResource = table.Column<bool>(type: "boolean", nullable: false, defaultValueSql: "false"),
                    IsTransportResource = table.Column<bool>(type: "boolean", nullable: false),
                    IsDoctorResource = table.Column<bool>(type: "boolean", nullable: false),
                    CreatedWithAPI = table.Column<bool>(type: "boolean", nullable: false),
                    ExternalTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    HomeStation = table.Column<string>(type: "text", nullable: true),
                    IsSSR = table.Column<bool>(type: "boolean", nullable: false),
                    TelemetryId = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Resource", x => x.Id);
                    table.CheckConstraint("CHK_Resource_MapCoordinates", "((((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL))))");
                    table.ForeignKey(
                        name: "FK_Resource_DepartmentStation_DepartmentId",
                        column: x => x.DepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Resource_District_DistrictId",
                        column: x => x.DistrictId,
                        principalTable: "District",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Resource_RadioChannel_RadioChannelId",
                        column: x => x.RadioChannelId,
                        principalTable: "RadioChannel",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Resource_ResourceType_ResourceTypeId",
                        column: x => x.ResourceTypeId,
                        principalTable: "ResourceType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Resource_Resource_GroupingResourceId",
                        column: x => x.GroupingResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Resource_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Resource_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "ResourceGroupTemplate",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: false),
                    ServiceType = table.Column<int>(type: "integer", nullable: false),
                    ResourceTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    Information = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    LicensePlate = table.Column<string>(type: "text", nullable: true),
                    Station = table.Column<string>(type: "text", nullable: true),
                    DepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    DistrictId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    IsOwnResource = table.Column<bool>(type: "boolean", nullable: false),
                    IsExternal = table.Column<bool>(type: "boolean", nullable: false),
                    Phone = table.Column<string>(type: "text", nullable: true),
                    Mobile = table.Column<string>(type: "text", nullable: true),
                    RadioCall = table.Column<string>(type: "text", nullable: true),
                    RadioChannelId = table.Column<Guid>(type: "uuid", nullable: true),
                    SymbolBrush = table.Column<string>(type: "text", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceGroupTemplate", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplate_DepartmentStation_DepartmentId",
                        column: x => x.DepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplate_District_DistrictId",
                        column: x => x.DistrictId,
                        principalTable: "District",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplate_RadioChannel_RadioChannelId",
                        column: x => x.RadioChannelId,
                        principalTable: "RadioChannel",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplate_ResourceType_ResourceTypeId",
                        column: x => x.ResourceTypeId,
                        principalTable: "ResourceType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplate_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplate_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "RoleResourceType",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    ResourceTypeId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RoleResourceType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_RoleResourceType_ResourceType_ResourceTypeId",
                        column: x => x.ResourceTypeId,
                        principalTable: "ResourceType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_RoleResourceType_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_RoleResourceType_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "UserResourceType",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    ResourceTypeId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserResourceType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_UserResourceType_ResourceType_ResourceTypeId",
                        column: x => x.ResourceTypeId,
                        principalTable: "ResourceType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserResourceType_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UserResourceType_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Address",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Street = table.Column<string>(type: "text", nullable: true),
                    StreetNumber = table.Column<string>(type: "text", nullable: true),
                    ZipCode = table.Column<string>(type: "text", nullable: true),
                    CityId = table.Column<Guid>(type: "uuid", nullable: false),
                    CountyId = table.Column<Guid>(type: "uuid", nullable: false),
                    DistrictId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Address", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Address_City_CityId",
                        column: x => x.CityId,
                        principalTable: "City",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Address_Counties_CountyId",
                        column: x => x.CountyId,
                        principalTable: "Counties",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Address_District_DistrictId",
                        column: x => x.DistrictId,
                        principalTable: "District",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Address_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CrmShiftSchedule",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CrmShiftSchedule", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CrmShiftSchedule_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CrmShiftSchedule_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CrmTimelineEvent",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    EndDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatorDepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CrmTimelineEvent", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CrmTimelineEvent_DepartmentStation_CreatorDepartmentId",
                        column: x => x.CreatorDepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_CrmTimelineEvent_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CrmTimelineEvent_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ElsMissionTakeOverHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsMainElsMission = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ElsMissionTakeOverHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ElsMissionTakeOverHistory_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_ElsMissionTakeOverHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ElsMissionTakeOverHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Map",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MapType = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    IsAccessibleInOtherDepartments = table.Column<bool>(type: "boolean", nullable: false),
                    StreamingMode = table.Column<int>(type: "integer", nullable: false),
                    ViewportPropertiesJson = table.Column<string>(type: "text", nullable: true),
                    WeatherInfoJson = table.Column<string>(type: "text", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatorUserId = table.Column<Guid>(type: "uuid", nullable: true),
                    CreatorDepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsPublicationToArcgisEnabled = table.Column<bool>(type: "boolean", nullable: false),
                    PublicationToArcgisPortalGroupsIds = table.Column<string>(type: "text", nullable: true),
                    PublicationToArcgisPortalItemName = table.Column<string>(type: "text", nullable: true),
                    WasProcessed = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Map", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Map_DepartmentStation_CreatorDepartmentId",
                        column: x => x.CreatorDepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Map_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Map_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Map_User_CreatorUserId",
                        column: x => x.CreatorUserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MapMarker",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    Color = table.Column<int>(type: "integer", nullable: false),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapMarker", x => x.Id);
                    table.CheckConstraint("CHK_MapMarker_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_MapMarker_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MapMarker_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionChecklistState",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CheckListId = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "'00000000-0000-0000-0000-000000000000'::uuid"),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Items = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionChecklistState", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionChecklistState_Checklist_CheckListId",
                        column: x => x.CheckListId,
                        principalTable: "Checklist",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MissionChecklistState_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionChecklistState_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionChecklistState_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionDepartmentData",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    BriefingAlarmDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionDepartmentData", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionDepartmentData_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionDepartmentData_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionDepartmentData_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionEnforcementInformation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    PoliceOrganogramText = table.Column<string>(type: "text", nullable: true),
                    PoliceOrganogramDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    PoliceOrganogramCreatedUserName = table.Column<string>(type: "text", nullable: true),
                    PoliceOrganogramReferenceNumber = table.Column<string>(type: "text", nullable: true),
                    PoliceOrganogramLastEditDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    PoliceOrganogramDepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionEnforcementInformation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionEnforcementInformation_DepartmentStation_PoliceOrgan~",
                        column: x => x.PoliceOrganogramDepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionEnforcementInformation_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionEnforcementInformation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionEquipment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Supplied = table.Column<decimal>(type: "numeric", nullable: false),
                    Requested = table.Column<decimal>(type: "numeric", nullable: false),
                    EquipmentId = table.Column<Guid>(type: "uuid", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionEquipment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionEquipment_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionEquipment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionEquipment_SpecialEquipment_EquipmentId",
                        column: x => x.EquipmentId,
                        principalTable: "SpecialEquipment",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionField = table.Column<int>(type: "integer", nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true),
                    ValueId = table.Column<Guid>(type: "uuid", nullable: true),
                    OldValue = table.Column<string>(type: "text", nullable: true),
                    OldValueId = table.Column<Guid>(type: "uuid", nullable: true),
                    Information = table.Column<string>(type: "text", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionHistory_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionHistory_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "OrganogramArea",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Type = table.Column<int>(type: "integer", nullable: true),
                    StagingLeadingChannel = table.Column<string>(type: "text", nullable: true),
                    SectorLeadingChannel = table.Column<string>(type: "text", nullable: true),
                    Mobile = table.Column<string>(type: "text", nullable: true),
                    PhoneNumber = table.Column<string>(type: "text", nullable: true),
                    Fax = table.Column<string>(type: "text", nullable: true),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    Abbreviation = table.Column<string>(type: "text", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    RadioCall = table.Column<string>(type: "text", nullable: true),
                    RadioChannel = table.Column<string>(type: "text", nullable: true),
                    Order = table.Column<int>(type: "integer", nullable: false),
                    IsNew = table.Column<bool>(type: "boolean", nullable: false),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ActualResourceLeader = table.Column<int>(type: "integer", nullable: false),
                    ActualGroupLeader = table.Column<int>(type: "integer", nullable: false),
                    ActualStaff = table.Column<int>(type: "integer", nullable: false),
                    ActualScba = table.Column<int>(type: "integer", nullable: false),
                    Leader = table.Column<string>(type: "text", nullable: true),
                    IsHiddenExternally = table.Column<bool>(type: "boolean", nullable: false),
                    IsPlanned = table.Column<bool>(type: "boolean", nullable: false),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    ParentAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    ContactType1 = table.Column<int>(type: "integer", nullable: true),
                    ContactType2 = table.Column<int>(type: "integer", nullable: true),
                    Contact1 = table.Column<string>(type: "text", nullable: true),
                    Contact2 = table.Column<string>(type: "text", nullable: true),
                    TimeAndPlace = table.Column<string>(type: "text", nullable: true),
                    Resources = table.Column<string>(type: "text", nullable: true),
                    MainTask = table.Column<string>(type: "text", nullable: true),
                    SortingIndex = table.Column<int>(type: "integer", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OrganogramArea", x => x.Id);
                    table.CheckConstraint("CHK_OrganogramArea_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_OrganogramArea_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_OrganogramArea_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_OrganogramArea_OrganogramArea_ParentAreaId",
                        column: x => x.ParentAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_OrganogramArea_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_OrganogramArea_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "OrganogramTemplateMission",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionTemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    ParentId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OrganogramTemplateMission", x => x.Id);
                    table.ForeignKey(
                        name: "FK_OrganogramTemplateMission_Mission_MissionTemplateId",
                        column: x => x.MissionTemplateId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_OrganogramTemplateMission_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SentDocumentArchiveSynchronizationEvent",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DocumentArchiveId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Contract = table.Column<string>(type: "text", nullable: true),
                    Key = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    CurrentSession = table.Column<string>(type: "text", nullable: true),
                    CustomClientName = table.Column<string>(type: "text", nullable: true),
                    EventType = table.Column<int>(type: "integer", nullable: false),
                    EventCategory = table.Column<int>(type: "integer", nullable: false),
                    PublishDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SentDocumentArchiveSynchronizationEvent", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SentDocumentArchiveSynchronizationEvent_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SentDocumentArchiveSynchronizationEvent_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SimulationEvent",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SourceSimulationEventIdValue = table.Column<Guid>(type: "uuid", nullable: true),
                    Color = table.Column<int>(type: "integer", nullable: true),
                    LocalNumber = table.Column<string>(type: "text", nullable: true),
                    GlobalNumber = table.Column<string>(type: "text", nullable: true),
                    IsJoker = table.Column<bool>(type: "boolean", nullable: false),
                    Title = table.Column<string>(type: "text", nullable: true),
                    ExpectedReaction = table.Column<string>(type: "text", nullable: true),
                    IsVisibleInTimeline = table.Column<bool>(type: "boolean", nullable: false),
                    ChangeRequest = table.Column<string>(type: "text", nullable: true),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    EndDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SimulationEvent", x => x.Id);
                    table.CheckConstraint("CHK_SimulationEvent_MapCoordinates", "((((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL))))");
                    table.ForeignKey(
                        name: "FK_SimulationEvent_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SimulationEvent_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SimulationInformation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SourceSimulationInformationIdValue = table.Column<Guid>(type: "uuid", nullable: true),
                    Color = table.Column<int>(type: "integer", nullable: true),
                    Title = table.Column<string>(type: "text", nullable: true),
                    ChangeRequest = table.Column<string>(type: "text", nullable: true),
                    PlannedDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SimulationInformation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SimulationInformation_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SimulationInformation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SimulationTimer",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    TimerStartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ElapsedTimeTicks = table.Column<long>(type: "bigint", nullable: false, defaultValueSql: "0"),
                    IsStarted = table.Column<bool>(type: "boolean", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SimulationTimer", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SimulationTimer_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SimulationTimer_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SimulationWeather",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SourceSimulationWeatherIdValue = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    WeatherSettingsJson = table.Column<string>(type: "text", nullable: true),
                    ChangeRequest = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SimulationWeather", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SimulationWeather_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SimulationWeather_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationClientEvents",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Contract = table.Column<string>(type: "text", nullable: true),
                    Key = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    CurrentSession = table.Column<string>(type: "text", nullable: true),
                    CustomClientName = table.Column<string>(type: "text", nullable: true),
                    EventType = table.Column<int>(type: "integer", nullable: false),
                    EventCategory = table.Column<int>(type: "integer", nullable: false),
                    PublishDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationClientEvents", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationClientEvents_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SynchronizationClientEvents_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationMasterClientMissions",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SynchronizationClientId = table.Column<Guid>(type: "uuid", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    SynchronizationMissionClientStatus = table.Column<int>(type: "integer", nullable: false),
                    ShouldSynchronize = table.Column<bool>(type: "boolean", nullable: false),
                    InitialQueueName = table.Column<string>(type: "text", nullable: true),
                    LastSynchronizedEventId = table.Column<Guid>(type: "uuid", nullable: true),
                    LastPublishedEventId = table.Column<Guid>(type: "uuid", nullable: true),
                    LastPublishedDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationMasterClientMissions", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterClientMissions_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterClientMissions_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterClientMissions_SynchronizationMasterCl~",
                        column: x => x.SynchronizationClientId,
                        principalTable: "SynchronizationMasterClients",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SynchronizationMasterEvents",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    Contract = table.Column<string>(type: "text", nullable: true),
                    Key = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    CurrentSession = table.Column<string>(type: "text", nullable: true),
                    CustomClientName = table.Column<string>(type: "text", nullable: true),
                    EventType = table.Column<int>(type: "integer", nullable: false),
                    EventCategory = table.Column<int>(type: "integer", nullable: false),
                    PublishDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationMasterEvents", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterEvents_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SynchronizationMasterEvents_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "TrainingSimulatorTimer",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    EndDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ElapsedTimeTicks = table.Column<long>(type: "bigint", nullable: true),
                    State = table.Column<int>(type: "integer", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TrainingSimulatorTimer", x => x.Id);
                    table.ForeignKey(
                        name: "FK_TrainingSimulatorTimer_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_TrainingSimulatorTimer_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectContact",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    FirstName = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: true),
                    LastName = table.Column<string>(type: "character varying(200)", maxLength: 200, nullable: true),
                    Name = table.Column<string>(type: "character varying(500)", maxLength: 500, nullable: true),
                    ContactType = table.Column<int>(type: "integer", nullable: false),
                    Title = table.Column<int>(type: "integer", nullable: true),
                    Function = table.Column<string>(type: "character varying(200)", maxLength: 200, nullable: true),
                    Notes = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: true),
                    DocumentArchiveFileCategory = table.Column<int>(type: "integer", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectContact", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContact_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContact_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectDocument",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    LandmarkObjectDocumentTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Extension = table.Column<string>(type: "text", nullable: true),
                    HasMapAccess = table.Column<bool>(type: "boolean", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectDocument", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectDocument_LandmarkObjectDocumentType_LandmarkO~",
                        column: x => x.LandmarkObjectDocumentTypeId,
                        principalTable: "LandmarkObjectDocumentType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LandmarkObjectDocument_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectDocument_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectEquipment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Supplied = table.Column<decimal>(type: "numeric", nullable: true),
                    AdditionalInfo = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    SpecialEquipmentId = table.Column<Guid>(type: "uuid", nullable: false),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectEquipment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectEquipment_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectEquipment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectEquipment_SpecialEquipment_SpecialEquipmentId",
                        column: x => x.SpecialEquipmentId,
                        principalTable: "SpecialEquipment",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectFireDepartment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    AreaWatchArea = table.Column<string>(type: "text", nullable: true),
                    AreaFloors = table.Column<string>(type: "text", nullable: true),
                    ExitProfessionalFireDepartment = table.Column<string>(type: "text", nullable: true),
                    ExitVolunteerFireDepartment = table.Column<string>(type: "text", nullable: true),
                    ArrivalPlatoon1 = table.Column<string>(type: "text", nullable: true),
                    ArrivalPlatoon2 = table.Column<string>(type: "text", nullable: true),
                    ArrivalRescue = table.Column<string>(type: "text", nullable: true),
                    FacpNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    FacpSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    FacpNumber = table.Column<string>(type: "text", nullable: true),
                    FacpFap = table.Column<string>(type: "text", nullable: true),
                    FacpFdios = table.Column<string>(type: "text", nullable: true),
                    FacpNotes = table.Column<string>(type: "text", nullable: true),
                    FdkdNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    FdkdSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    FdkdNotes = table.Column<string>(type: "text", nullable: true),
                    ReleaseElementNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    ReleaseElementSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    ReleaseElementNotes = table.Column<string>(type: "text", nullable: true),
                    WetRiserNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    WetRiserSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    WetRiserWallHydrantTypeF = table.Column<string>(type: "text", nullable: true),
                    DryRiserNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    DryRiserSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    DryRiserWithdrawal = table.Column<string>(type: "text", nullable: true),
                    DryRiserFeed = table.Column<string>(type: "text", nullable: true),
                    SprinklerNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    SprinklerSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    SprinklerSpz = table.Column<string>(type: "text", nullable: true),
                    WaterWithdrawalNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    WaterWithdrawalSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    WaterWithdrawalPublicFireWaterSupply = table.Column<string>(type: "text", nullable: true),
                    WaterWithdrawalExtinguishingWaterCistern = table.Column<string>(type: "text", nullable: true),
                    ShevsNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    ShevsSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    ShevsNotes = table.Column<string>(type: "text", nullable: true),
                    OtherNotAvailable = table.Column<bool>(type: "boolean", nullable: false),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectFireDepartment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectFireDepartment_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectFireDepartment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectHazard",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SpecialHazardsNotPresent = table.Column<bool>(type: "boolean", nullable: false),
                    SpecialHazardsGeneralHazardSymbol = table.Column<bool>(type: "boolean", nullable: false),
                    Gas = table.Column<bool>(type: "boolean", nullable: false),
                    GasSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    GasNotes = table.Column<string>(type: "text", nullable: true),
                    Oil = table.Column<bool>(type: "boolean", nullable: false),
                    OilSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    OilNotes = table.Column<string>(type: "text", nullable: true),
                    Electricity = table.Column<bool>(type: "boolean", nullable: false),
                    ElectricitySeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    ElectricityNotes = table.Column<string>(type: "text", nullable: true),
                    DistrictHeating = table.Column<bool>(type: "boolean", nullable: false),
                    HeatingSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    HeatingNotes = table.Column<string>(type: "text", nullable: true),
                    AuxiliaryPowerPvPlant = table.Column<bool>(type: "boolean", nullable: false),
                    AuxiliaryPowerSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    AuxiliaryPowerNotes = table.Column<string>(type: "text", nullable: true),
                    FreshWater = table.Column<bool>(type: "boolean", nullable: false),
                    WaterSeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    WaterNotes = table.Column<string>(type: "text", nullable: true),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectHazard", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHazard_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHazard_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    LandmarkObjectField = table.Column<int>(type: "integer", nullable: false),
                    LandmarkObjectType = table.Column<int>(type: "integer", nullable: false),
                    ValueAfter = table.Column<string>(type: "text", nullable: true),
                    ValueIdAfter = table.Column<Guid>(type: "uuid", nullable: true),
                    ValueBefore = table.Column<string>(type: "text", nullable: true),
                    ValueIdBefore = table.Column<Guid>(type: "uuid", nullable: true),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    RenderType = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHistory_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectManagerTask",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Number = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    RecipientId = table.Column<Guid>(type: "uuid", nullable: true),
                    SenderId = table.Column<Guid>(type: "uuid", nullable: false),
                    Tab = table.Column<int>(type: "integer", nullable: true),
                    Section = table.Column<int>(type: "integer", nullable: true),
                    SubSection = table.Column<int>(type: "integer", nullable: true),
                    SubSectionCustomName = table.Column<string>(type: "text", nullable: true),
                    SubSectionItemNumber = table.Column<int>(type: "integer", nullable: true),
                    Note = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectManagerTask", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectManagerTask_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectManagerTask_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectManagerTask_User_RecipientId",
                        column: x => x.RecipientId,
                        principalTable: "User",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LandmarkObjectManagerTask_User_SenderId",
                        column: x => x.SenderId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectPreventiveFP",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CreationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    RevisionStatusDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    NextRevisionDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Creator = table.Column<string>(type: "text", nullable: true),
                    Staff = table.Column<int>(type: "integer", nullable: true),
                    Guests = table.Column<int>(type: "integer", nullable: true),
                    WorkingHoursMonday = table.Column<int>(type: "integer", nullable: true),
                    WorkingHoursTuesday = table.Column<int>(type: "integer", nullable: true),
                    WorkingHoursWednesday = table.Column<int>(type: "integer", nullable: true),
                    WorkingHoursThursday = table.Column<int>(type: "integer", nullable: true),
                    WorkingHoursFriday = table.Column<int>(type: "integer", nullable: true),
                    WorkingHoursSaturday = table.Column<int>(type: "integer", nullable: true),
                    WorkingHoursSunday = table.Column<int>(type: "integer", nullable: true),
                    FireWaterSupply = table.Column<string>(type: "text", nullable: true),
                    FireWaterRetention = table.Column<string>(type: "text", nullable: true),
                    SmokeAndHeatExtraction = table.Column<string>(type: "text", nullable: true),
                    FireFightingEquipment = table.Column<string>(type: "text", nullable: true),
                    FireAlarmSystem = table.Column<string>(type: "text", nullable: true),
                    FireDepartmentElevator = table.Column<string>(type: "text", nullable: true),
                    FireDepartmentKeyDepot = table.Column<string>(type: "text", nullable: true),
                    Heating = table.Column<string>(type: "text", nullable: true),
                    Electricity = table.Column<string>(type: "text", nullable: true),
                    WaterSupply = table.Column<string>(type: "text", nullable: true),
                    GasSupply = table.Column<string>(type: "text", nullable: true),
                    OtherNotesOnHazardsTechnicalInstalations = table.Column<string>(type: "text", nullable: true),
                    VentilationSystem = table.Column<string>(type: "text", nullable: true),
                    Elevators = table.Column<string>(type: "text", nullable: true),
                    FixedExtinguishingSystem = table.Column<string>(type: "text", nullable: true),
                    LoadBearingComponents = table.Column<string>(type: "text", nullable: true),
                    PartitionWalls = table.Column<string>(type: "text", nullable: true),
                    Cellings = table.Column<string>(type: "text", nullable: true),
                    RoofStructureRoofSkin = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectPreventiveFP", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectPreventiveFP_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectPreventiveFP_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectRescue",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    TemporaryCapacityChangeFirstLevel = table.Column<int>(type: "integer", nullable: false),
                    TemporaryCapacityChangeSecondLevel = table.Column<int>(type: "integer", nullable: false),
                    TemporaryCapacityChangeThirdLevel = table.Column<int>(type: "integer", nullable: false),
                    TemporaryCapacityChangeInvolvedLevel = table.Column<int>(type: "integer", nullable: false),
                    Sitting = table.Column<int>(type: "integer", nullable: false),
                    Lying = table.Column<int>(type: "integer", nullable: false),
                    Wheelchair = table.Column<int>(type: "integer", nullable: false),
                    CareLevel = table.Column<int>(type: "integer", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectRescue", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectRescue_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectRescue_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectShareConfiguration",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    HasFullAccess = table.Column<bool>(type: "boolean", nullable: false),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectShareConfiguration", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectShareConfiguration_DepartmentStation_Departme~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LandmarkObjectShareConfiguration_LandmarkObject_LandmarkObj~",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectShareConfiguration_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MobileDeviceResource",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MobileDeviceId = table.Column<Guid>(type: "uuid", nullable: false),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MobileDeviceResource", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MobileDeviceResource_MobileDevice_MobileDeviceId",
                        column: x => x.MobileDeviceId,
                        principalTable: "MobileDevice",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MobileDeviceResource_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MobileDeviceResource_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourceDevice",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MonitoringId = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    OPTA = table.Column<string>(type: "text", nullable: true),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    SingleMissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    GroupingResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceDevice", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceDevice_Resource_GroupingResourceId",
                        column: x => x.GroupingResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceDevice_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceDevice_Resource_SingleMissionResourceId",
                        column: x => x.SingleMissionResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceDevice_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourceHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: false),
                    Abbreviation = table.Column<string>(type: "character varying(450)", maxLength: 450, nullable: true),
                    ServiceType = table.Column<int>(type: "integer", nullable: false),
                    ResourceTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    Information = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    Phone = table.Column<string>(type: "text", nullable: true),
                    Mobile = table.Column<string>(type: "text", nullable: true),
                    LicensePlate = table.Column<string>(type: "text", nullable: true),
                    Station = table.Column<string>(type: "text", nullable: true),
                    DepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    DistrictId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsSingleMissionResource = table.Column<bool>(type: "boolean", nullable: false),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    IsOwnResource = table.Column<bool>(type: "boolean", nullable: false),
                    IsExternal = table.Column<bool>(type: "boolean", nullable: false),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    RadioCall = table.Column<string>(type: "text", nullable: true),
                    RadioChannelId = table.Column<Guid>(type: "uuid", nullable: true),
                    NominalGroupLeaderCount = table.Column<int>(type: "integer", nullable: false),
                    NominalStaffCount = table.Column<int>(type: "integer", nullable: false),
                    NominalResourceLeaderCount = table.Column<int>(type: "integer", nullable: false),
                    NominalScbaCount = table.Column<int>(type: "integer", nullable: false),
                    SymbolBrush = table.Column<string>(type: "text", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    IsGroupingResource = table.Column<bool>(type: "boolean", nullable: false),
                    GroupingResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsGroupLeadingResource = table.Column<bool>(type: "boolean", nullable: false),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceHistory_DepartmentStation_DepartmentId",
                        column: x => x.DepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceHistory_District_DistrictId",
                        column: x => x.DistrictId,
                        principalTable: "District",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceHistory_RadioChannel_RadioChannelId",
                        column: x => x.RadioChannelId,
                        principalTable: "RadioChannel",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceHistory_ResourceType_ResourceTypeId",
                        column: x => x.ResourceTypeId,
                        principalTable: "ResourceType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceHistory_Resource_GroupingResourceId",
                        column: x => x.GroupingResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceHistory_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceHistory_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceHistory_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "ResourceSpecialEquipment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Amount = table.Column<decimal>(type: "numeric", nullable: false),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    SpecialEquipmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceSpecialEquipment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceSpecialEquipment_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceSpecialEquipment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceSpecialEquipment_SpecialEquipment_SpecialEquipmentId",
                        column: x => x.SpecialEquipmentId,
                        principalTable: "SpecialEquipment",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "ResourceStream",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Login = table.Column<string>(type: "text", nullable: true),
                    PasswordSalt = table.Column<string>(type: "text", nullable: true),
                    EncryptedPassword = table.Column<string>(type: "text", nullable: true),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceStream", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceStream_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceStream_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourceGroupTemplateMember",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    IsGroupLeadingResource = table.Column<bool>(type: "boolean", nullable: false),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    ResourceGroupTemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceGroupTemplateMember", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateMember_ResourceGroupTemplate_ResourceG~",
                        column: x => x.ResourceGroupTemplateId,
                        principalTable: "ResourceGroupTemplate",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateMember_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateMember_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CrmShiftDefinition",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CrmShiftScheduleId = table.Column<Guid>(type: "uuid", nullable: false),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    EndDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CrmShiftDefinition", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CrmShiftDefinition_CrmShiftSchedule_CrmShiftScheduleId",
                        column: x => x.CrmShiftScheduleId,
                        principalTable: "CrmShiftSchedule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CrmShiftDefinition_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CrmShiftScheduleRole",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CrmShiftScheduleId = table.Column<Guid>(type: "uuid", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CrmShiftScheduleRole", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CrmShiftScheduleRole_CrmShiftSchedule_CrmShiftScheduleId",
                        column: x => x.CrmShiftScheduleId,
                        principalTable: "CrmShiftSchedule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CrmShiftScheduleRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CrmShiftScheduleRole_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CrmTask",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CrmPriority = table.Column<int>(type: "integer", nullable: false),
                    IsHighPriority = table.Column<bool>(type: "boolean", nullable: false),
                    CrmOrder = table.Column<int>(type: "integer", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    ReminderSent = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    CrmTimelineEventId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsShownOnTimeline = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CrmTask", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CrmTask_CrmTimelineEvent_CrmTimelineEventId",
                        column: x => x.CrmTimelineEventId,
                        principalTable: "CrmTimelineEvent",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CrmTask_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_CrmTask_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CrmTask_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapElement",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ClientId = table.Column<Guid>(type: "uuid", nullable: false),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    JsonData = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapElement", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapElement_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapElement_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapEvent",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    TargetId = table.Column<Guid>(type: "uuid", nullable: false),
                    TargetCategory = table.Column<int>(type: "integer", nullable: false),
                    EventType = table.Column<int>(type: "integer", nullable: false),
                    JsonData = table.Column<string>(type: "text", nullable: true),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapEvent", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapEvent_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapEvent_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapEventBuffer",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    TargetCategory = table.Column<int>(type: "integer", nullable: false),
                    EventType = table.Column<int>(type: "integer", nullable: false),
                    JsonData = table.Column<string>(type: "text", nullable: true),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    TargetId = table.Column<Guid>(type: "uuid", nullable: true),
                    LayerType = table.Column<int>(type: "integer", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapEventBuffer", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapEventBuffer_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapEventBuffer_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapHistoricalVersion",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MapType = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(400)", maxLength: 400, nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    IsShared = table.Column<bool>(type: "boolean", nullable: false),
                    IsStreamEnabled = table.Column<int>(type: "integer", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatorUserId = table.Column<Guid>(type: "uuid", nullable: true),
                    CreatorDepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    VersionDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapHistoricalVersion", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapHistoricalVersion_DepartmentStation_CreatorDepartmentId",
                        column: x => x.CreatorDepartmentId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MapHistoricalVersion_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapHistoricalVersion_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapHistoricalVersion_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapHistoricalVersion_User_CreatorUserId",
                        column: x => x.CreatorUserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MapLayer",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ClientId = table.Column<Guid>(type: "uuid", nullable: false),
                    GroupId = table.Column<Guid>(type: "uuid", nullable: true),
                    LayerType = table.Column<int>(type: "integer", nullable: false),
                    JsonData = table.Column<string>(type: "text", nullable: true),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserName = table.Column<string>(type: "text", nullable: true),
                    Password = table.Column<string>(type: "text", nullable: true),
                    PasswordSalt = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapLayer", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapLayer_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapLayer_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapLinkedMap",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    ElementsMapId = table.Column<Guid>(type: "uuid", nullable: false),
                    JsonData = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapLinkedMap", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapLinkedMap_Map_ElementsMapId",
                        column: x => x.ElementsMapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MapLinkedMap_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MapLinkedMap_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapSetting",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    JsonData = table.Column<string>(type: "text", nullable: false),
                    SettingType = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapSetting", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapSetting_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapSetting_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapUserSetting",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    SettingType = table.Column<int>(type: "integer", nullable: false),
                    JsonData = table.Column<string>(type: "text", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapUserSetting", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MapUserSetting_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapUserSetting_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapUserSetting_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MapMarkerHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Color = table.Column<int>(type: "integer", nullable: false),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    MapMarkerId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MapMarkerHistory", x => x.Id);
                    table.CheckConstraint("CHK_MapMarkerHistory_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_MapMarkerHistory_MapMarker_MapMarkerId",
                        column: x => x.MapMarkerId,
                        principalTable: "MapMarker",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MapMarkerHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Damage",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SymbolName = table.Column<string>(type: "text", nullable: true),
                    Count = table.Column<int>(type: "integer", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    ShortName = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    AreaId = table.Column<Guid>(type: "uuid", nullable: false),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Damage", x => x.Id);
                    table.CheckConstraint("CHK_Damage_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_Damage_OrganogramArea_AreaId",
                        column: x => x.AreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Damage_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Damage_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "EnforcementContact",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Phone = table.Column<string>(type: "text", nullable: true),
                    RoleName = table.Column<string>(type: "text", nullable: true),
                    ExternalContact = table.Column<string>(type: "text", nullable: true),
                    Order = table.Column<int>(type: "integer", nullable: false),
                    ServiceType = table.Column<int>(type: "integer", nullable: false),
                    Type = table.Column<int>(type: "integer", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EnforcementContact", x => x.Id);
                    table.ForeignKey(
                        name: "FK_EnforcementContact_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_EnforcementContact_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_EnforcementContact_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "EnforcementTask",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "text", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EnforcementTask", x => x.Id);
                    table.ForeignKey(
                        name: "FK_EnforcementTask_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_EnforcementTask_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResource",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: false),
                    Information = table.Column<string>(type: "text", nullable: true),
                    DistrictId = table.Column<Guid>(type: "uuid", nullable: true),
                    ResourceTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    Email = table.Column<string>(type: "text", nullable: true),
                    Phone = table.Column<string>(type: "text", nullable: true),
                    Mobile = table.Column<string>(type: "text", nullable: true),
                    RadioCall = table.Column<string>(type: "text", nullable: true),
                    RadioChannelId = table.Column<Guid>(type: "uuid", nullable: true),
                    TargetMapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    TargetMapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    TargetMapPositionDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ActualGroupLeaderCount = table.Column<int>(type: "integer", nullable: true),
                    ActualStaffCount = table.Column<int>(type: "integer", nullable: true),
                    ActualResourceLeaderCount = table.Column<int>(type: "integer", nullable: true),
                    ActualScbaCount = table.Column<int>(type: "integer", nullable: true),
                    MaxGroupLeaderCount = table.Column<int>(type: "integer", nullable: true),
                    MaxStaffCount = table.Column<int>(type: "integer", nullable: true),
                    MaxResourceLeaderCount = table.Column<int>(type: "integer", nullable: true),
                    MaxScbaCount = table.Column<int>(type: "integer", nullable: true),
                    SymbolBrush = table.Column<string>(type: "text", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    MissionActivityBreakStart = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MissionActivityBreakDuration = table.Column<long>(type: "bigint", nullable: true),
                    MissionActivityStartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MissionActivityDuration = table.Column<long>(type: "bigint", nullable: true),
                    MaxMissionTimeInMinutes = table.Column<int>(type: "integer", nullable: true),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    IsTransportResource = table.Column<bool>(type: "boolean", nullable: false),
                    IsDoctorResource = table.Column<bool>(type: "boolean", nullable: false),
                    IsGroupingResource = table.Column<bool>(type: "boolean", nullable: false, defaultValueSql: "false"),
                    GroupingMissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsGroupLeadingResource = table.Column<bool>(type: "boolean", nullable: false, defaultValueSql: "false"),
                    ResourceMissionStatusEnum = table.Column<int>(type: "integer", nullable: false),
                    ResourceMissionStatusEnumDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ResourceWorkingStatusEnum = table.Column<int>(type: "integer", nullable: false),
                    ResourceWorkingStatusEnumDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    PlannedArrivalTime = table.Column<TimeSpan>(type: "interval", nullable: true),
                    ResourceGroupTemplateId = table.Column<Guid>(type: "uuid", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsOrganogramAreaLeadingResource = table.Column<bool>(type: "boolean", nullable: false, defaultValueSql: "false"),
                    ExternalTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    AlarmDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    InMissionFMSStatusEnum = table.Column<int>(type: "integer", nullable: true),
                    InMissionFMSStatusDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    FMSStatusMarch = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    FMSStatusArrived = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    FMSStatusFinished = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    FMSStatusStation = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LatestCommunicationDateWithDevice = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LatestResourceDeviceMonitoringId = table.Column<string>(type: "text", nullable: true),
                    MissionAssignmentCode = table.Column<string>(type: "text", nullable: true),
                    MapPositionDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MapPositionSource = table.Column<int>(type: "integer", nullable: false),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResource", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResource_District_DistrictId",
                        column: x => x.DistrictId,
                        principalTable: "District",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionResource_MissionResource_GroupingMissionResourceId",
                        column: x => x.GroupingMissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionResource_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResource_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionResource_RadioChannel_RadioChannelId",
                        column: x => x.RadioChannelId,
                        principalTable: "RadioChannel",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionResource_ResourceGroupTemplate_ResourceGroupTemplate~",
                        column: x => x.ResourceGroupTemplateId,
                        principalTable: "ResourceGroupTemplate",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionResource_ResourceType_ResourceTypeId",
                        column: x => x.ResourceTypeId,
                        principalTable: "ResourceType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_MissionResource_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResource_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResource_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MissionShareConfiguration",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    HasFullAccess = table.Column<bool>(type: "boolean", nullable: false),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    EndDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionShareConfiguration", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionShareConfiguration_DepartmentStation_DepartmentStati~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionShareConfiguration_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionShareConfiguration_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionShareConfiguration_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "OrganogramAreaHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Type = table.Column<int>(type: "integer", nullable: true),
                    StagingLeadingChannel = table.Column<string>(type: "text", nullable: true),
                    SectorLeadingChannel = table.Column<string>(type: "text", nullable: true),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    Abbreviation = table.Column<string>(type: "text", nullable: true),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    RadioCall = table.Column<string>(type: "text", nullable: true),
                    RadioChannel = table.Column<string>(type: "text", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ActualResourceLeader = table.Column<int>(type: "integer", nullable: false),
                    ActualGroupLeader = table.Column<int>(type: "integer", nullable: false),
                    ActualStaff = table.Column<int>(type: "integer", nullable: false),
                    Leader = table.Column<string>(type: "text", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: false),
                    ParentAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    SortingIndex = table.Column<int>(type: "integer", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OrganogramAreaHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_OrganogramAreaHistory_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_OrganogramAreaHistory_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_OrganogramAreaHistory_OrganogramArea_ParentAreaId",
                        column: x => x.ParentAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_OrganogramAreaHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_OrganogramAreaHistory_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "OrganogramAreaMarkerHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Abbreviation = table.Column<string>(type: "text", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    Type = table.Column<int>(type: "integer", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OrganogramAreaMarkerHistory", x => x.Id);
                    table.CheckConstraint("CHK_OrganogramAreaMarkerHistory_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_OrganogramAreaMarkerHistory_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_OrganogramAreaMarkerHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_OrganogramAreaMarkerHistory_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectContactEntry",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    LandmarkObjectContactId = table.Column<Guid>(type: "uuid", nullable: false),
                    ContactEntryType = table.Column<int>(type: "integer", nullable: false),
                    EntryValue = table.Column<string>(type: "character varying(300)", maxLength: 300, nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectContactEntry", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactEntry_LandmarkObjectContact_LandmarkOb~",
                        column: x => x.LandmarkObjectContactId,
                        principalTable: "LandmarkObjectContact",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactEntry_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectEquipmentHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SuppliedValueBefore = table.Column<decimal>(type: "numeric", nullable: false),
                    SuppliedValueAfter = table.Column<decimal>(type: "numeric", nullable: false),
                    Note = table.Column<string>(type: "text", nullable: true),
                    DateChanged = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    LandmarkObjectEquipmentId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectEquipmentHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectEquipmentHistory_LandmarkObjectEquipment_Land~",
                        column: x => x.LandmarkObjectEquipmentId,
                        principalTable: "LandmarkObjectEquipment",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectEquipmentHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectFireDepartmentOtherItem",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Header = table.Column<string>(type: "text", nullable: true),
                    Notes = table.Column<string>(type: "text", nullable: true),
                    LandmarkObjectFireDepartmentId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectFireDepartmentOtherItem", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectFireDepartmentOtherItem_LandmarkObjectFireDep~",
                        column: x => x.LandmarkObjectFireDepartmentId,
                        principalTable: "LandmarkObjectFireDepartment",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectFireDepartmentOtherItem_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectHazardInnerItem",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Hazard = table.Column<string>(type: "text", nullable: true),
                    SeeObjectPlan = table.Column<bool>(type: "boolean", nullable: false),
                    Notes = table.Column<string>(type: "text", nullable: true),
                    LandmarkObjectHazardId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectHazardInnerItem", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHazardInnerItem_LandmarkObjectHazard_Landmark~",
                        column: x => x.LandmarkObjectHazardId,
                        principalTable: "LandmarkObjectHazard",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHazardInnerItem_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectManagerTaskAttachment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    FileCategory = table.Column<int>(type: "integer", nullable: false),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: false),
                    LandmarkObjectManagerTaskId = table.Column<Guid>(type: "uuid", nullable: false),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectManagerTaskAttachment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectManagerTaskAttachment_LandmarkObjectManagerTa~",
                        column: x => x.LandmarkObjectManagerTaskId,
                        principalTable: "LandmarkObjectManagerTask",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectManagerTaskAttachment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectContactIncidentPerson",
                columns: table => new
                {
                    LandmarkObjectPreventiveFPId = table.Column<Guid>(type: "uuid", nullable: false),
                    LandmarkObjectContactId = table.Column<Guid>(type: "uuid", nullable: false),
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectContactIncidentPerson", x => new { x.LandmarkObjectContactId, x.LandmarkObjectPreventiveFPId });
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactIncidentPerson_LandmarkObjectContact_L~",
                        column: x => x.LandmarkObjectContactId,
                        principalTable: "LandmarkObjectContact",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactIncidentPerson_LandmarkObjectPreventiv~",
                        column: x => x.LandmarkObjectPreventiveFPId,
                        principalTable: "LandmarkObjectPreventiveFP",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactIncidentPerson_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectPreventiveFPDistributor",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Who = table.Column<string>(type: "text", nullable: true),
                    Number = table.Column<int>(type: "integer", nullable: false),
                    Notes = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    LandmarkObjectPreventiveFPId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectPreventiveFPDistributor", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectPreventiveFPDistributor_LandmarkObjectPrevent~",
                        column: x => x.LandmarkObjectPreventiveFPId,
                        principalTable: "LandmarkObjectPreventiveFP",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectPreventiveFPDistributor_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "LandmarkObjectRescueWard",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    LandmarkObjectRescueId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: true),
                    IsICU = table.Column<bool>(type: "boolean", nullable: false),
                    IsCPU = table.Column<bool>(type: "boolean", nullable: false),
                    IsER = table.Column<bool>(type: "boolean", nullable: false),
                    CapacityFirstLevel = table.Column<int>(type: "integer", nullable: false),
                    CapacitySecondLevel = table.Column<int>(type: "integer", nullable: false),
                    CapacityThirdLevel = table.Column<int>(type: "integer", nullable: false),
                    CapacityInvolvedLevel = table.Column<int>(type: "integer", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectRescueWard", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectRescueWard_LandmarkObjectRescue_LandmarkObjec~",
                        column: x => x.LandmarkObjectRescueId,
                        principalTable: "LandmarkObjectRescue",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectRescueWard_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourceDeviceHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    OperationType = table.Column<int>(type: "integer", nullable: false),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    SingleMissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    GroupingResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    ResourceDeviceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceDeviceHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceDeviceHistory_ResourceDevice_ResourceDeviceId",
                        column: x => x.ResourceDeviceId,
                        principalTable: "ResourceDevice",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceDeviceHistory_Resource_GroupingResourceId",
                        column: x => x.GroupingResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceDeviceHistory_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceDeviceHistory_Resource_SingleMissionResourceId",
                        column: x => x.SingleMissionResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceDeviceHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourceFMSHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    FMSStatusEnum = table.Column<int>(type: "integer", nullable: true),
                    FMSStatusDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    FMSStatusSource = table.Column<int>(type: "integer", nullable: false),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    ResourceDeviceId = table.Column<Guid>(type: "uuid", nullable: true),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionAssignmentCode = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceFMSHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceFMSHistory_ResourceDevice_ResourceDeviceId",
                        column: x => x.ResourceDeviceId,
                        principalTable: "ResourceDevice",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceFMSHistory_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceFMSHistory_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourceFMSHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceFMSHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "ResourceGroupTemplateDevice",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ResourceGroupTemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    ResourceDeviceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceGroupTemplateDevice", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateDevice_ResourceDevice_ResourceDeviceId",
                        column: x => x.ResourceDeviceId,
                        principalTable: "ResourceDevice",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateDevice_ResourceGroupTemplate_ResourceG~",
                        column: x => x.ResourceGroupTemplateId,
                        principalTable: "ResourceGroupTemplate",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateDevice_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ResourcePositionHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MapPositionDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MapPositionSource = table.Column<int>(type: "integer", nullable: false),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    ResourceDeviceId = table.Column<Guid>(type: "uuid", nullable: true),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourcePositionHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourcePositionHistory_ResourceDevice_ResourceDeviceId",
                        column: x => x.ResourceDeviceId,
                        principalTable: "ResourceDevice",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourcePositionHistory_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourcePositionHistory_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_ResourcePositionHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourcePositionHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "ResourceStreamUrl",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Type = table.Column<int>(type: "integer", nullable: true),
                    Url = table.Column<string>(type: "text", nullable: true),
                    ResourceStreamId = table.Column<Guid>(type: "uuid", nullable: false),
                    ExternalId = table.Column<string>(type: "text", nullable: true),
                    VideoStreamUrlId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsFavouriteVideoStreamUrl = table.Column<bool>(type: "boolean", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResourceStreamUrl", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ResourceStreamUrl_ResourceStream_ResourceStreamId",
                        column: x => x.ResourceStreamId,
                        principalTable: "ResourceStream",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceStreamUrl_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ResourceStreamUrl_VideoStreamUrl_VideoStreamUrlId",
                        column: x => x.VideoStreamUrlId,
                        principalTable: "VideoStreamUrl",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "CrmShiftScheduleEntry",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CrmShiftDefinitionId = table.Column<Guid>(type: "uuid", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    Info = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CrmShiftScheduleEntry", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CrmShiftScheduleEntry_CrmShiftDefinition_CrmShiftDefinition~",
                        column: x => x.CrmShiftDefinitionId,
                        principalTable: "CrmShiftDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CrmShiftScheduleEntry_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CrmShiftScheduleEntry_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "DamageMarkerHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    OrganogramAreaName = table.Column<string>(type: "text", nullable: true),
                    Count = table.Column<int>(type: "integer", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    DamageId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DamageMarkerHistory", x => x.Id);
                    table.CheckConstraint("CHK_DamageMarkerHistory_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_DamageMarkerHistory_Damage_DamageId",
                        column: x => x.DamageId,
                        principalTable: "Damage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_DamageMarkerHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_DamageMarkerHistory_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MessageReceiver",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "text", nullable: false),
                    IsEmail = table.Column<bool>(type: "boolean", nullable: false),
                    IsCC = table.Column<bool>(type: "boolean", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageReceiver", x => x.Id);
                    table.CheckConstraint("CHK_MessageReciever_SingleReceiverType", "((((((\nCASE\n    WHEN (\"MissionResourceId\" IS NULL) THEN 0\n    ELSE 1\nEND +\nCASE\n    WHEN (\"OrganogramAreaId\" IS NULL) THEN 0\n    ELSE 1\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NOT NULL) AND (\"DepartmentStationId\" IS NULL)) THEN 1\n    ELSE 0\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NOT NULL) AND (\"DepartmentStationId\" IS NOT NULL)) THEN 1\n    ELSE 0\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NULL) AND (\"DepartmentStationId\" IS NOT NULL)) THEN 1\n    ELSE 0\nEND) <= 1))");
                    table.ForeignKey(
                        name: "FK_MessageReceiver_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageReceiver_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageReceiver_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageReceiver_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageReceiver_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageSender",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "text", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageSender", x => x.Id);
                    table.CheckConstraint("CHK_MessageSender_SingleSenderType", "(((((\nCASE\n    WHEN (\"MissionResourceId\" IS NULL) THEN 0\n    ELSE 1\nEND +\nCASE\n    WHEN (\"OrganogramAreaId\" IS NULL) THEN 0\n    ELSE 1\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NOT NULL) AND (\"DepartmentStationId\" IS NULL)) THEN 1\n    ELSE 0\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NOT NULL) AND (\"DepartmentStationId\" IS NOT NULL)) THEN 1\n    ELSE 0\nEND) <= 1))");
                    table.ForeignKey(
                        name: "FK_MessageSender_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageSender_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageSender_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageSender_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageSender_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionEquipmentResource",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionEquipmentId = table.Column<Guid>(type: "uuid", nullable: false),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    IsSelected = table.Column<bool>(type: "boolean", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionEquipmentResource", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionEquipmentResource_MissionEquipment_MissionEquipmentId",
                        column: x => x.MissionEquipmentId,
                        principalTable: "MissionEquipment",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionEquipmentResource_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionEquipmentResource_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceAlarmDateHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    AlarmDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    MissionAssignmentCode = table.Column<string>(type: "text", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceAlarmDateHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceAlarmDateHistory_MissionResource_MissionReso~",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceAlarmDateHistory_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceAlarmDateHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceDevice",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MonitoringId = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    OPTA = table.Column<string>(type: "text", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceDevice", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceDevice_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceDevice_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceExternalData",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    HELSStatusTimesJson = table.Column<string>(type: "text", nullable: false),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceExternalData", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceExternalData_MissionResource_MissionResource~",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceExternalData_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceHistoryV2",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionResourceField = table.Column<int>(type: "integer", nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true),
                    ValueId = table.Column<Guid>(type: "uuid", nullable: true),
                    OldValue = table.Column<string>(type: "text", nullable: true),
                    OldValueId = table.Column<Guid>(type: "uuid", nullable: true),
                    Information = table.Column<string>(type: "text", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceHistoryV2", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceHistoryV2_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceHistoryV2_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionResourceHistoryV2_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceHistoryV2_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceMarkerHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    ActualResourceLeaderCount = table.Column<int>(type: "integer", nullable: false),
                    ActualGroupLeaderCount = table.Column<int>(type: "integer", nullable: false),
                    ActualStaffCount = table.Column<int>(type: "integer", nullable: false),
                    ActualScbaCount = table.Column<int>(type: "integer", nullable: false),
                    SymbolLabel = table.Column<string>(type: "text", nullable: true),
                    SymbolBrush = table.Column<string>(type: "text", nullable: true),
                    SymbolId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceMarkerHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceMarkerHistory_MissionResource_MissionResourc~",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceMarkerHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceMarkerHistory_Symbol_SymbolId",
                        column: x => x.SymbolId,
                        principalTable: "Symbol",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MissionResourcePersonnel",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Function = table.Column<int>(type: "integer", nullable: false),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    PersonnelId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourcePersonnel", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourcePersonnel_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourcePersonnel_Personnel_PersonnelId",
                        column: x => x.PersonnelId,
                        principalTable: "Personnel",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourcePersonnel_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceSSRData",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    PersonCount = table.Column<int>(type: "integer", nullable: false),
                    PersonAges = table.Column<string>(type: "text", nullable: true),
                    ClothingColors = table.Column<string>(type: "text", nullable: true),
                    DayTime = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    Weather = table.Column<int>(type: "integer", nullable: false),
                    PersonStatus = table.Column<string>(type: "text", nullable: true),
                    IsSearchStarted = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceSSRData", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceSSRData_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MissionResourceSSRData_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceStaticMapPosition",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapPositionSource = table.Column<int>(type: "integer", nullable: false),
                    MapPositionDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MapId = table.Column<Guid>(type: "uuid", nullable: false),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceStaticMapPosition", x => x.Id);
                    table.CheckConstraint("CHK_MissionResourceStaticMapPosition_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_MissionResourceStaticMapPosition_Map_MapId",
                        column: x => x.MapId,
                        principalTable: "Map",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceStaticMapPosition_MissionResource_MissionRes~",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceStaticMapPosition_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceStatusHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ResourceMissionStatusEnum = table.Column<int>(type: "integer", nullable: false),
                    ResourceMissionStatusEnumDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ResourceWorkingStatusEnum = table.Column<int>(type: "integer", nullable: false),
                    ResourceWorkingStatusEnumDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    PlannedArrivalTime = table.Column<TimeSpan>(type: "interval", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    IsOrganogramAreaLeadingResource = table.Column<bool>(type: "boolean", nullable: false),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceStatusHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceStatusHistory_MissionResource_MissionResourc~",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceStatusHistory_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionResourceStatusHistory_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MissionResourceStatusHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceStatusHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceTargetPositionHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    TargetMapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    TargetMapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    TargetMapPositionDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceTargetPositionHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceTargetPositionHistory_MissionResource_Missio~",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceTargetPositionHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PlannedMessageSender",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "text", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PlannedMessageSender", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PlannedMessageSender_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessageSender_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessageSender_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessageSender_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessageSender_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SimulationMessageReceiver",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "text", nullable: false),
                    IsEmail = table.Column<bool>(type: "boolean", nullable: false),
                    IsCC = table.Column<bool>(type: "boolean", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SimulationMessageReceiver", x => x.Id);
                    table.CheckConstraint("CHK_SimulationMessageReciever_SingleReceiverType", "((((((\nCASE\n    WHEN (\"MissionResourceId\" IS NULL) THEN 0\n    ELSE 1\nEND +\nCASE\n    WHEN (\"OrganogramAreaId\" IS NULL) THEN 0\n    ELSE 1\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NOT NULL) AND (\"DepartmentStationId\" IS NULL)) THEN 1\n    ELSE 0\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NOT NULL) AND (\"DepartmentStationId\" IS NOT NULL)) THEN 1\n    ELSE 0\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NULL) AND (\"DepartmentStationId\" IS NOT NULL)) THEN 1\n    ELSE 0\nEND) <= 1))");
                    table.ForeignKey(
                        name: "FK_SimulationMessageReceiver_DepartmentStation_DepartmentStati~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessageReceiver_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessageReceiver_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessageReceiver_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessageReceiver_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SimulationMessageSender",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "text", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SimulationMessageSender", x => x.Id);
                    table.CheckConstraint("CHK_SimulationMessageSender_SingleSenderType", "(((((\nCASE\n    WHEN (\"MissionResourceId\" IS NULL) THEN 0\n    ELSE 1\nEND +\nCASE\n    WHEN (\"OrganogramAreaId\" IS NULL) THEN 0\n    ELSE 1\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NOT NULL) AND (\"DepartmentStationId\" IS NULL)) THEN 1\n    ELSE 0\nEND) +\nCASE\n    WHEN ((\"RoleId\" IS NOT NULL) AND (\"DepartmentStationId\" IS NOT NULL)) THEN 1\n    ELSE 0\nEND) <= 1))");
                    table.ForeignKey(
                        name: "FK_SimulationMessageSender_DepartmentStation_DepartmentStation~",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessageSender_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessageSender_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessageSender_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessageSender_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Victim",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Number = table.Column<int>(type: "integer", nullable: false),
                    NumberPrefix = table.Column<string>(type: "text", nullable: true),
                    FirstName = table.Column<string>(type: "text", nullable: true),
                    LastName = table.Column<string>(type: "text", nullable: true),
                    MedicalCardNumber = table.Column<string>(type: "text", nullable: true),
                    DateOfBirth = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Age = table.Column<int>(type: "integer", nullable: true),
                    LanguagesSpoken = table.Column<string>(type: "text", nullable: true),
                    ContactPerson = table.Column<string>(type: "text", nullable: true),
                    HomeAddress = table.Column<string>(type: "text", nullable: true),
                    Notes = table.Column<string>(type: "text", nullable: true),
                    DocumentArchiveFileCategory = table.Column<int>(type: "integer", nullable: true),
                    DocumentArchiveImageFileId = table.Column<Guid>(type: "uuid", nullable: true),
                    TriageEnum = table.Column<int>(type: "integer", nullable: false),
                    TriageDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    CollectionPointTriageId = table.Column<Guid>(type: "uuid", nullable: true),
                    TriagePhaseEnum = table.Column<int>(type: "integer", nullable: true),
                    GenderEnum = table.Column<int>(type: "integer", nullable: true),
                    GenderAgeEnum = table.Column<int>(type: "integer", nullable: true),
                    AgeEnum = table.Column<int>(type: "integer", nullable: true),
                    SectorId = table.Column<Guid>(type: "uuid", nullable: true),
                    ParametersId = table.Column<Guid>(type: "uuid", nullable: true),
                    FoundAtMapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    FoundAtMapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    FoundAtMapAddress = table.Column<string>(type: "text", nullable: true),
                    CurrentMapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    CurrentMapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    CurrentMapAddress = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    TimelineLocationSymbolEnum = table.Column<int>(type: "integer", nullable: true),
                    RefusalOfAssistance = table.Column<bool>(type: "boolean", nullable: false),
                    OtherObservations = table.Column<string>(type: "text", nullable: true),
                    IsAssessmentAirway = table.Column<bool>(type: "boolean", nullable: false),
                    IsAssessmentBreathing = table.Column<bool>(type: "boolean", nullable: false),
                    IsAssessmentCirculation = table.Column<bool>(type: "boolean", nullable: false),
                    IsAssessmentDisability = table.Column<bool>(type: "boolean", nullable: false),
                    IsAssessmentExposure = table.Column<bool>(type: "boolean", nullable: false),
                    PainLevelEnum = table.Column<int>(type: "integer", nullable: true),
                    EyeResponseLevelEnum = table.Column<int>(type: "integer", nullable: true),
                    VerbalResponseLevelEnum = table.Column<int>(type: "integer", nullable: true),
                    MotorReponseLevelEnum = table.Column<int>(type: "integer", nullable: true),
                    SilhouetteTypeEnum = table.Column<int>(type: "integer", nullable: true),
                    SilhouettePartBurnedEnum = table.Column<int>(type: "integer", nullable: true),
                    HasBurnsOfDegree1 = table.Column<bool>(type: "boolean", nullable: false),
                    HasBurnsOfDegree2A = table.Column<bool>(type: "boolean", nullable: false),
                    HasBurnsOfDegree2B = table.Column<bool>(type: "boolean", nullable: false),
                    HasBurnsOfDegree3 = table.Column<bool>(type: "boolean", nullable: false),
                    IsBurnBedNeeded = table.Column<bool>(type: "boolean", nullable: false),
                    IsContaminationChemical = table.Column<bool>(type: "boolean", nullable: false),
                    IsContaminationBiological = table.Column<bool>(type: "boolean", nullable: false),
                    IsContaminationRadiation = table.Column<bool>(type: "boolean", nullable: false),
                    IsContaminationNuclear = table.Column<bool>(type: "boolean", nullable: false),
                    ContaminationDetails = table.Column<string>(type: "text", nullable: true),
                    IsDecontaminationNeedForVictim = table.Column<bool>(type: "boolean", nullable: false),
                    IsDecontaminationNeedForVehicle = table.Column<bool>(type: "boolean", nullable: false),
                    IsDecontaminationNeedForStaff = table.Column<bool>(type: "boolean", nullable: false),
                    NeedsOxygen = table.Column<bool>(type: "boolean", nullable: false),
                    IsMonitored = table.Column<bool>(type: "boolean", nullable: false),
                    IsIntubated = table.Column<bool>(type: "boolean", nullable: false),
                    IsVentilated = table.Column<bool>(type: "boolean", nullable: false),
                    WasReanimated = table.Column<bool>(type: "boolean", nullable: false),
                    Diagnose = table.Column<string>(type: "text", nullable: true),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: true),
                    HospitalNotes = table.Column<string>(type: "text", nullable: true),
                    HospitalEntryDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    HospitalExitDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    IsTracingServiceRecordKept = table.Column<bool>(type: "boolean", nullable: false),
                    IsHospitalRegistrationRequired = table.Column<bool>(type: "boolean", nullable: false),
                    IsMedicalRecordKept = table.Column<bool>(type: "boolean", nullable: false),
                    Destination = table.Column<string>(type: "text", nullable: true),
                    TransportTypeEnum = table.Column<int>(type: "integer", nullable: true),
                    BodyPositionEnum = table.Column<int>(type: "integer", nullable: true),
                    IsDoctorNeeded = table.Column<bool>(type: "boolean", nullable: false),
                    IsICUNeeded = table.Column<bool>(type: "boolean", nullable: false),
                    IsIsolationNeeded = table.Column<bool>(type: "boolean", nullable: false),
                    IsReanimationNeeded = table.Column<bool>(type: "boolean", nullable: false),
                    TransportResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    DoctorResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ExternalTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    RescueProtocolUrl = table.Column<string>(type: "text", nullable: true),
                    TelemetryId = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Victim", x => x.Id);
                    table.CheckConstraint("CHK_Victim_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_Victim_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Victim_MissionResource_DoctorResourceId",
                        column: x => x.DoctorResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Victim_MissionResource_TransportResourceId",
                        column: x => x.TransportResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Victim_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Victim_OrganogramArea_SectorId",
                        column: x => x.SectorId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Victim_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Victim_VictimParameters_ParametersId",
                        column: x => x.ParametersId,
                        principalTable: "VictimParameters",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Victim_VictimTriageLocation_CollectionPointTriageId",
                        column: x => x.CollectionPointTriageId,
                        principalTable: "VictimTriageLocation",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Message",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    Priority = table.Column<int>(type: "integer", nullable: true),
                    Category = table.Column<int>(type: "integer", nullable: false),
                    Direction = table.Column<int>(type: "integer", nullable: true),
                    TransportWay = table.Column<int>(type: "integer", nullable: false),
                    Accuracy = table.Column<int>(type: "integer", nullable: false),
                    Text = table.Column<string>(type: "text", nullable: true),
                    ViewStatus = table.Column<int>(type: "integer", nullable: false),
                    DateSent = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateReminder = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCompleted = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ReminderViewStatus = table.Column<int>(type: "integer", nullable: false),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    LocalNumber = table.Column<string>(type: "text", nullable: true),
                    GlobalNumber = table.Column<string>(type: "text", nullable: true),
                    IsPressRelease = table.Column<bool>(type: "boolean", nullable: false),
                    IsSituationReport = table.Column<bool>(type: "boolean", nullable: false),
                    IsNewsMessage = table.Column<bool>(type: "boolean", nullable: false),
                    MessageGroupKey = table.Column<Guid>(type: "uuid", nullable: false),
                    SenderId = table.Column<Guid>(type: "uuid", nullable: true),
                    ReceiverId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    RelatedMissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    MessageTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    MessageSubTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    ParentMessageId = table.Column<Guid>(type: "uuid", nullable: true),
                    CrmTaskId = table.Column<Guid>(type: "uuid", nullable: true),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    ExternalDateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    CreatedBy = table.Column<int>(type: "integer", nullable: true),
                    CreatorRoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    CreatorUserId = table.Column<Guid>(type: "uuid", nullable: true),
                    CreatorDepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Message", x => x.Id);
                    table.CheckConstraint("CHK_Message_CrmTaskId", "((((\"Category\" = 19) AND (\"CrmTaskId\" IS NOT NULL)) OR ((\"Category\" <> 19) AND (\"CrmTaskId\" IS NULL))))");
                    table.CheckConstraint("CHK_Message_Priority", "((((\"Category\" = 19) AND (\"Priority\" IS NULL)) OR ((\"Category\" <> 19) AND (\"Priority\" IS NOT NULL))))");
                    table.CheckConstraint("CHK_Message_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_Message_CrmTask_CrmTaskId",
                        column: x => x.CrmTaskId,
                        principalTable: "CrmTask",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Message_DepartmentStation_CreatorDepartmentStationId",
                        column: x => x.CreatorDepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Message_MessageReceiver_ReceiverId",
                        column: x => x.ReceiverId,
                        principalTable: "MessageReceiver",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Message_MessageSender_SenderId",
                        column: x => x.SenderId,
                        principalTable: "MessageSender",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Message_MessageSubType_MessageSubTypeId",
                        column: x => x.MessageSubTypeId,
                        principalTable: "MessageSubType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Message_MessageType_MessageTypeId",
                        column: x => x.MessageTypeId,
                        principalTable: "MessageType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Message_Message_ParentMessageId",
                        column: x => x.ParentMessageId,
                        principalTable: "Message",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Message_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Message_Role_CreatorRoleId",
                        column: x => x.CreatorRoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Message_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Message_User_CreatorUserId",
                        column: x => x.CreatorUserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceExternalDataHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    HELSStatusTimesJson = table.Column<string>(type: "text", nullable: false),
                    MissionResourceExternalDataId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceExternalDataHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceExternalDataHistory_MissionResourceExternalD~",
                        column: x => x.MissionResourceExternalDataId,
                        principalTable: "MissionResourceExternalData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceExternalDataHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionResourceSSRResult",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    DetectionDateTime = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    Latitude = table.Column<double>(type: "double precision", nullable: true),
                    Longitude = table.Column<double>(type: "double precision", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    PersonIndex = table.Column<int>(type: "integer", nullable: false),
                    MissionResourceSSRDataId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionResourceSSRResult", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MissionResourceSSRResult_MissionResourceSSRData_MissionReso~",
                        column: x => x.MissionResourceSSRDataId,
                        principalTable: "MissionResourceSSRData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceSSRResult_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionResourceSSRResult_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PlannedMessage",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DatePlanned = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    Priority = table.Column<int>(type: "integer", nullable: false),
                    Direction = table.Column<int>(type: "integer", nullable: false),
                    TransportWay = table.Column<int>(type: "integer", nullable: false),
                    Accuracy = table.Column<int>(type: "integer", nullable: false),
                    Text = table.Column<string>(type: "text", nullable: true),
                    DateReminder = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    OriginalSenderId = table.Column<Guid>(type: "uuid", nullable: false),
                    CurrentSenderId = table.Column<Guid>(type: "uuid", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    MessageTypeId = table.Column<Guid>(type: "uuid", nullable: false),
                    MessageSubTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PlannedMessage", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PlannedMessage_MessageSubType_MessageSubTypeId",
                        column: x => x.MessageSubTypeId,
                        principalTable: "MessageSubType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessage_MessageType_MessageTypeId",
                        column: x => x.MessageTypeId,
                        principalTable: "MessageType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_PlannedMessage_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_PlannedMessage_PlannedMessageSender_CurrentSenderId",
                        column: x => x.CurrentSenderId,
                        principalTable: "PlannedMessageSender",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_PlannedMessage_PlannedMessageSender_OriginalSenderId",
                        column: x => x.OriginalSenderId,
                        principalTable: "PlannedMessageSender",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_PlannedMessage_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "EntityExtendedProperty",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    PropertyId = table.Column<Guid>(type: "uuid", nullable: true),
                    Value = table.Column<string>(type: "text", nullable: true),
                    MissionResourcePersonnelId = table.Column<Guid>(type: "uuid", nullable: true),
                    VictimId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EntityExtendedProperty", x => x.Id);
                    table.ForeignKey(
                        name: "FK_EntityExtendedProperty_ExtendedProperty_PropertyId",
                        column: x => x.PropertyId,
                        principalTable: "ExtendedProperty",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_EntityExtendedProperty_MissionResourcePersonnel_MissionReso~",
                        column: x => x.MissionResourcePersonnelId,
                        principalTable: "MissionResourcePersonnel",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_EntityExtendedProperty_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_EntityExtendedProperty_Victim_VictimId",
                        column: x => x.VictimId,
                        principalTable: "Victim",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "VictimFavouriteForRole",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    VictimId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimFavouriteForRole", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimFavouriteForRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_VictimFavouriteForRole_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_VictimFavouriteForRole_Victim_VictimId",
                        column: x => x.VictimId,
                        principalTable: "Victim",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VictimHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    VictimField = table.Column<int>(type: "integer", nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true),
                    ValueId = table.Column<Guid>(type: "uuid", nullable: true),
                    VictimId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    OldValue = table.Column<string>(type: "text", nullable: true),
                    OldValueId = table.Column<Guid>(type: "uuid", nullable: true),
                    Information = table.Column<string>(type: "text", nullable: true),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimHistory_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_VictimHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_VictimHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_VictimHistory_Victim_VictimId",
                        column: x => x.VictimId,
                        principalTable: "Victim",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VictimInjuryPoint",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    X = table.Column<short>(type: "smallint", nullable: false),
                    Y = table.Column<short>(type: "smallint", nullable: false),
                    VictimId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimInjuryPoint", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimInjuryPoint_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_VictimInjuryPoint_Victim_VictimId",
                        column: x => x.VictimId,
                        principalTable: "Victim",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "VictimMarkerHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    NumberPrefix = table.Column<string>(type: "text", nullable: true),
                    Number = table.Column<int>(type: "integer", nullable: false),
                    FirstName = table.Column<string>(type: "text", nullable: true),
                    LastName = table.Column<string>(type: "text", nullable: true),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    TriageEnum = table.Column<int>(type: "integer", nullable: false),
                    VictimId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimMarkerHistory", x => x.Id);
                    table.CheckConstraint("CHK_VictimMarkerHistory_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_VictimMarkerHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_VictimMarkerHistory_Victim_VictimId",
                        column: x => x.VictimId,
                        principalTable: "Victim",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "VictimTriageHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    CollectionPointTriageId = table.Column<Guid>(type: "uuid", nullable: true),
                    TriageEnum = table.Column<int>(type: "integer", nullable: false),
                    VictimId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimTriageHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VictimTriageHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_VictimTriageHistory_VictimTriageLocation_CollectionPointTri~",
                        column: x => x.CollectionPointTriageId,
                        principalTable: "VictimTriageLocation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_VictimTriageHistory_Victim_VictimId",
                        column: x => x.VictimId,
                        principalTable: "Victim",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MessageAttachment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: false),
                    FileCategory = table.Column<int>(type: "integer", nullable: false),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: false),
                    MessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    ExternalId = table.Column<string>(type: "character varying(250)", maxLength: 250, nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageAttachment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageAttachment_Message_MessageId",
                        column: x => x.MessageId,
                        principalTable: "Message",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageAttachment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageFavouriteForRole",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false),
                    MessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageFavouriteForRole", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageFavouriteForRole_Message_MessageId",
                        column: x => x.MessageId,
                        principalTable: "Message",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageFavouriteForRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageFavouriteForRole_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageForTrainingSimulator",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ShowInTimeLine = table.Column<bool>(type: "boolean", nullable: false),
                    Type = table.Column<int>(type: "integer", nullable: true),
                    Kind = table.Column<int>(type: "integer", nullable: true),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    EndDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Headline = table.Column<string>(type: "text", nullable: true),
                    TextDifficulty1 = table.Column<string>(type: "text", nullable: true),
                    TextDifficulty2 = table.Column<string>(type: "text", nullable: true),
                    TextDifficulty3 = table.Column<string>(type: "text", nullable: true),
                    ExpectedReaction = table.Column<string>(type: "text", nullable: true),
                    Notes = table.Column<string>(type: "text", nullable: true),
                    Change = table.Column<bool>(type: "boolean", nullable: false),
                    ChangeText = table.Column<string>(type: "text", nullable: true),
                    Grade = table.Column<int>(type: "integer", nullable: true),
                    Order = table.Column<int>(type: "integer", nullable: false),
                    Color = table.Column<int>(type: "integer", nullable: false),
                    MessageId = table.Column<Guid>(type: "uuid", nullable: true),
                    EventId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageForTrainingSimulator", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageForTrainingSimulator_MessageForTrainingSimulator_Eve~",
                        column: x => x.EventId,
                        principalTable: "MessageForTrainingSimulator",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageForTrainingSimulator_Message_MessageId",
                        column: x => x.MessageId,
                        principalTable: "Message",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageForTrainingSimulator_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    ViewStatus = table.Column<int>(type: "integer", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    UserId = table.Column<Guid>(type: "uuid", nullable: true),
                    MessageId = table.Column<Guid>(type: "uuid", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageHistory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageHistory_Message_MessageId",
                        column: x => x.MessageId,
                        principalTable: "Message",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageHistory_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageHistory_User_UserId",
                        column: x => x.UserId,
                        principalTable: "User",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MessageMarkerHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    IsVisibleOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MapLinks = table.Column<string>(type: "text", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MarkerRotationAngle = table.Column<double>(type: "double precision", nullable: false),
                    SenderName = table.Column<string>(type: "text", nullable: true),
                    ReceiverNames = table.Column<string>(type: "text", nullable: true),
                    DateSent = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MessageNumber = table.Column<string>(type: "text", nullable: true),
                    MessageTypeName = table.Column<string>(type: "text", nullable: true),
                    MessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageMarkerHistory", x => x.Id);
                    table.CheckConstraint("CHK_MessageMarkerHistory_MapCoordinates", "((((\"IsVisibleOnMap\" = false) AND (((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))) OR ((\"IsVisibleOnMap\" = true) AND ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL)))))");
                    table.ForeignKey(
                        name: "FK_MessageMarkerHistory_Message_MessageId",
                        column: x => x.MessageId,
                        principalTable: "Message",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageMarkerHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageNumber",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Number = table.Column<int>(type: "integer", nullable: false),
                    Level = table.Column<int>(type: "integer", nullable: false),
                    Kind = table.Column<int>(type: "integer", nullable: false),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    ParentId = table.Column<Guid>(type: "uuid", nullable: true),
                    MessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageNumber", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageNumber_MessageNumber_ParentId",
                        column: x => x.ParentId,
                        principalTable: "MessageNumber",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageNumber_Message_MessageId",
                        column: x => x.MessageId,
                        principalTable: "Message",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageNumber_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_MessageNumber_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageRelation",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    MessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    OtherMessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageRelation", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageRelation_Message_MessageId",
                        column: x => x.MessageId,
                        principalTable: "Message",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageRelation_Message_OtherMessageId",
                        column: x => x.OtherMessageId,
                        principalTable: "Message",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageRelation_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SimulationMessage",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SourceSimulationMessageIdValue = table.Column<Guid>(type: "uuid", nullable: true),
                    Color = table.Column<int>(type: "integer", nullable: true),
                    Grade = table.Column<int>(type: "integer", nullable: false),
                    Priority = table.Column<int>(type: "integer", nullable: true),
                    Status = table.Column<int>(type: "integer", nullable: true),
                    IsJoker = table.Column<bool>(type: "boolean", nullable: false),
                    Title = table.Column<string>(type: "text", nullable: true),
                    Text1 = table.Column<string>(type: "text", nullable: true),
                    Text2 = table.Column<string>(type: "text", nullable: true),
                    Text3 = table.Column<string>(type: "text", nullable: true),
                    ExpectedReaction = table.Column<string>(type: "text", nullable: true),
                    IsVisibleInTimeline = table.Column<bool>(type: "boolean", nullable: false),
                    IsCompleted = table.Column<bool>(type: "boolean", nullable: false),
                    MessageTypeId = table.Column<Guid>(type: "uuid", nullable: false),
                    MessageSubTypeId = table.Column<Guid>(type: "uuid", nullable: true),
                    TransportWay = table.Column<int>(type: "integer", nullable: true),
                    SenderId = table.Column<Guid>(type: "uuid", nullable: true),
                    ReceiverId = table.Column<Guid>(type: "uuid", nullable: true),
                    ChangeRequest = table.Column<string>(type: "text", nullable: true),
                    PlannedDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    MapLongitude = table.Column<double>(type: "double precision", nullable: true),
                    MapLatitude = table.Column<double>(type: "double precision", nullable: true),
                    MapAddress = table.Column<string>(type: "text", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: false),
                    MessageId = table.Column<Guid>(type: "uuid", nullable: true),
                    SimulationEventId = table.Column<Guid>(type: "uuid", nullable: true),
                    ResponsibleRoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    LevelOfSentMessage = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SimulationMessage", x => x.Id);
                    table.CheckConstraint("CHK_SimulationMessage_MapCoordinates", "((((\"MapLongitude\" IS NULL) AND (\"MapLatitude\" IS NULL)) OR ((\"MapLongitude\" IS NOT NULL) AND (\"MapLatitude\" IS NOT NULL))))");
                    table.ForeignKey(
                        name: "FK_SimulationMessage_MessageSubType_MessageSubTypeId",
                        column: x => x.MessageSubTypeId,
                        principalTable: "MessageSubType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessage_MessageType_MessageTypeId",
                        column: x => x.MessageTypeId,
                        principalTable: "MessageType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SimulationMessage_Message_MessageId",
                        column: x => x.MessageId,
                        principalTable: "Message",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessage_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SimulationMessage_Role_ResponsibleRoleId",
                        column: x => x.ResponsibleRoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessage_SimulationEvent_SimulationEventId",
                        column: x => x.SimulationEventId,
                        principalTable: "SimulationEvent",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessage_SimulationMessageReceiver_ReceiverId",
                        column: x => x.ReceiverId,
                        principalTable: "SimulationMessageReceiver",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessage_SimulationMessageSender_SenderId",
                        column: x => x.SenderId,
                        principalTable: "SimulationMessageSender",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SimulationMessage_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PlannedMessageAttachment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: false),
                    FileCategory = table.Column<int>(type: "integer", nullable: false),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: false),
                    PlannedMessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PlannedMessageAttachment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PlannedMessageAttachment_PlannedMessage_PlannedMessageId",
                        column: x => x.PlannedMessageId,
                        principalTable: "PlannedMessage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_PlannedMessageAttachment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PlannedMessageReceiver",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Text = table.Column<string>(type: "text", nullable: false),
                    IsEmail = table.Column<bool>(type: "boolean", nullable: false),
                    IsCC = table.Column<bool>(type: "boolean", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    OrganogramAreaId = table.Column<Guid>(type: "uuid", nullable: true),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    PlannedMessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PlannedMessageReceiver", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PlannedMessageReceiver_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessageReceiver_MissionResource_MissionResourceId",
                        column: x => x.MissionResourceId,
                        principalTable: "MissionResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessageReceiver_OrganogramArea_OrganogramAreaId",
                        column: x => x.OrganogramAreaId,
                        principalTable: "OrganogramArea",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessageReceiver_PlannedMessage_PlannedMessageId",
                        column: x => x.PlannedMessageId,
                        principalTable: "PlannedMessage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_PlannedMessageReceiver_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PlannedMessageReceiver_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MessageForTrainingSimulatorConnection",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Item1Id = table.Column<Guid>(type: "uuid", nullable: false),
                    Item2Id = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageForTrainingSimulatorConnection", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MessageForTrainingSimulatorConnection_MessageForTrainingSim~",
                        column: x => x.Item1Id,
                        principalTable: "MessageForTrainingSimulator",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageForTrainingSimulatorConnection_MessageForTrainingSi~1",
                        column: x => x.Item2Id,
                        principalTable: "MessageForTrainingSimulator",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MessageForTrainingSimulatorConnection_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SimulationMessageAttachment",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    FileCategory = table.Column<int>(type: "integer", nullable: false),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: false),
                    SimulationMessageId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SimulationMessageAttachment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SimulationMessageAttachment_SimulationMessage_SimulationMes~",
                        column: x => x.SimulationMessageId,
                        principalTable: "SimulationMessage",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SimulationMessageAttachment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_AbbreviationDescription_SiteId",
                table: "AbbreviationDescription",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ActiveDirectoryGroup_SiteId",
                table: "ActiveDirectoryGroup",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ActiveDirectoryGroupCache_SiteId",
                table: "ActiveDirectoryGroupCache",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ActiveDirectoryUserCache_SiteId",
                table: "ActiveDirectoryUserCache",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Address_CityId",
                table: "Address",
                column: "CityId");

            migrationBuilder.CreateIndex(
                name: "IX_Address_CountyId",
                table: "Address",
                column: "CountyId");

            migrationBuilder.CreateIndex(
                name: "IX_Address_DistrictId",
                table: "Address",
                column: "DistrictId");

            migrationBuilder.CreateIndex(
                name: "IX_Address_SiteId",
                table: "Address",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_AlarmDetail_SiteId",
                table: "AlarmDetail",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_AlarmKeyword_SiteId_ExternalId",
                table: "AlarmKeyword",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_AlarmKeyword_SiteId_Name_Keyword",
                table: "AlarmKeyword",
                columns: new[] { "SiteId", "Name", "Keyword" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ApplicationEventLog_SiteId",
                table: "ApplicationEventLog",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ApplicationState_SiteId",
                table: "ApplicationState",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Blacklist_SiteId",
                table: "Blacklist",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_BranemexAgentStatus_SiteId",
                table: "BranemexAgentStatus",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Checklist_Name_SiteId",
                table: "Checklist",
                columns: new[] { "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Checklist_SiteId",
                table: "Checklist",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_City_CountyId",
                table: "City",
                column: "CountyId");

            migrationBuilder.CreateIndex(
                name: "IX_City_DistrictId",
                table: "City",
                column: "DistrictId");

            migrationBuilder.CreateIndex(
                name: "IX_City_SiteId",
                table: "City",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ColorEntity_SiteId",
                table: "ColorEntity",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_CommunicationDevice_MonitoringId_SiteId",
                table: "CommunicationDevice",
                columns: new[] { "MonitoringId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_CommunicationDevice_SiteId",
                table: "CommunicationDevice",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Counties_SiteId",
                table: "Counties",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftDefinition_CrmShiftScheduleId",
                table: "CrmShiftDefinition",
                column: "CrmShiftScheduleId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftDefinition_SiteId",
                table: "CrmShiftDefinition",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftSchedule_MissionId",
                table: "CrmShiftSchedule",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftSchedule_SiteId",
                table: "CrmShiftSchedule",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftScheduleEntry_CrmShiftDefinitionId",
                table: "CrmShiftScheduleEntry",
                column: "CrmShiftDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftScheduleEntry_RoleId",
                table: "CrmShiftScheduleEntry",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftScheduleEntry_SiteId",
                table: "CrmShiftScheduleEntry",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftScheduleRole_CrmShiftScheduleId",
                table: "CrmShiftScheduleRole",
                column: "CrmShiftScheduleId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftScheduleRole_RoleId",
                table: "CrmShiftScheduleRole",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftScheduleRole_SiteId",
                table: "CrmShiftScheduleRole",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmTask_CrmTimelineEventId",
                table: "CrmTask",
                column: "CrmTimelineEventId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmTask_DepartmentStationId",
                table: "CrmTask",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmTask_MissionId",
                table: "CrmTask",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmTask_SiteId",
                table: "CrmTask",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmTimelineEvent_CreatorDepartmentId",
                table: "CrmTimelineEvent",
                column: "CreatorDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmTimelineEvent_MissionId",
                table: "CrmTimelineEvent",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_CrmTimelineEvent_SiteId",
                table: "CrmTimelineEvent",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Damage_AreaId_ExternalId",
                table: "Damage",
                columns: new[] { "AreaId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_Damage_SiteId",
                table: "Damage",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Damage_SymbolId",
                table: "Damage",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_DamageMarkerHistory_DamageId",
                table: "DamageMarkerHistory",
                column: "DamageId");

            migrationBuilder.CreateIndex(
                name: "IX_DamageMarkerHistory_SiteId",
                table: "DamageMarkerHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_DamageMarkerHistory_SymbolId",
                table: "DamageMarkerHistory",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_DatabaseEventLog_SiteId",
                table: "DatabaseEventLog",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentSetting_DepartmentStationId_Key_SiteId",
                table: "DepartmentSetting",
                columns: new[] { "DepartmentStationId", "Key", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentSetting_SiteId",
                table: "DepartmentSetting",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStation_Abbreviation_SiteId",
                table: "DepartmentStation",
                columns: new[] { "Abbreviation", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStation_Name_SiteId",
                table: "DepartmentStation",
                columns: new[] { "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStation_ParentId",
                table: "DepartmentStation",
                column: "ParentId");

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStation_SiteId_ExternalId",
                table: "DepartmentStation",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStationActiveDirectoryGroup_ActiveDirectoryGroupId",
                table: "DepartmentStationActiveDirectoryGroup",
                column: "ActiveDirectoryGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStationActiveDirectoryGroup_DepartmentStationId",
                table: "DepartmentStationActiveDirectoryGroup",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStationActiveDirectoryGroup_SiteId",
                table: "DepartmentStationActiveDirectoryGroup",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_District_CountyId",
                table: "District",
                column: "CountyId");

            migrationBuilder.CreateIndex(
                name: "IX_District_SiteId",
                table: "District",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_DistrictDistance_DistrictTwoId",
                table: "DistrictDistance",
                column: "DistrictTwoId");

            migrationBuilder.CreateIndex(
                name: "IX_DistrictDistance_SiteId",
                table: "DistrictDistance",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentArchiveProcessingQueue_SiteId",
                table: "DocumentArchiveProcessingQueue",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentArchiveShare_DepartmentStationId",
                table: "DocumentArchiveShare",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentArchiveShare_SiteId",
                table: "DocumentArchiveShare",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ElsMissionTakeOverHistory_MissionId",
                table: "ElsMissionTakeOverHistory",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_ElsMissionTakeOverHistory_SiteId",
                table: "ElsMissionTakeOverHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ElsMissionTakeOverHistory_UserId",
                table: "ElsMissionTakeOverHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_Email_SiteId",
                table: "Email",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_EnforcementContact_MissionId",
                table: "EnforcementContact",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_EnforcementContact_OrganogramAreaId",
                table: "EnforcementContact",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_EnforcementContact_SiteId",
                table: "EnforcementContact",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_EnforcementTask_OrganogramAreaId",
                table: "EnforcementTask",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_EnforcementTask_SiteId",
                table: "EnforcementTask",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_EntityExtendedProperty_MissionResourcePersonnelId",
                table: "EntityExtendedProperty",
                column: "MissionResourcePersonnelId");

            migrationBuilder.CreateIndex(
                name: "IX_EntityExtendedProperty_PropertyId",
                table: "EntityExtendedProperty",
                column: "PropertyId");

            migrationBuilder.CreateIndex(
                name: "IX_EntityExtendedProperty_SiteId",
                table: "EntityExtendedProperty",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_EntityExtendedProperty_VictimId",
                table: "EntityExtendedProperty",
                column: "VictimId");

            migrationBuilder.CreateIndex(
                name: "IX_ExtendedProperty_SiteId",
                table: "ExtendedProperty",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Filter_DepartmentStationId",
                table: "Filter",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_Filter_SiteId",
                table: "Filter",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObject_LandmarkObjectTypeId",
                table: "LandmarkObject",
                column: "LandmarkObjectTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObject_Name_SiteId",
                table: "LandmarkObject",
                columns: new[] { "Name", "SiteId" },
                unique: true,
                filter: "(\"DeleteDate\" IS NULL)");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObject_ObjectId_SiteId",
                table: "LandmarkObject",
                columns: new[] { "ObjectId", "SiteId" },
                unique: true,
                filter: "((\"DeleteDate\" IS NULL) AND (\"ObjectId\" IS NOT NULL))");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObject_SiteId",
                table: "LandmarkObject",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObject_SymbolId",
                table: "LandmarkObject",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectCategory_ParentId",
                table: "LandmarkObjectCategory",
                column: "ParentId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectCategory_SiteId",
                table: "LandmarkObjectCategory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContact_LandmarkObjectId",
                table: "LandmarkObjectContact",
                column: "LandmarkObjectId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContact_SiteId",
                table: "LandmarkObjectContact",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactEntry_LandmarkObjectContactId",
                table: "LandmarkObjectContactEntry",
                column: "LandmarkObjectContactId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactEntry_SiteId",
                table: "LandmarkObjectContactEntry",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactIncidentPerson_LandmarkObjectPreventiv~",
                table: "LandmarkObjectContactIncidentPerson",
                column: "LandmarkObjectPreventiveFPId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactIncidentPerson_SiteId",
                table: "LandmarkObjectContactIncidentPerson",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectDocument_LandmarkObjectDocumentTypeId",
                table: "LandmarkObjectDocument",
                column: "LandmarkObjectDocumentTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectDocument_LandmarkObjectId",
                table: "LandmarkObjectDocument",
                column: "LandmarkObjectId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectDocument_SiteId",
                table: "LandmarkObjectDocument",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectDocumentType_SiteId",
                table: "LandmarkObjectDocumentType",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectEquipment_LandmarkObjectId",
                table: "LandmarkObjectEquipment",
                column: "LandmarkObjectId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectEquipment_SiteId",
                table: "LandmarkObjectEquipment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectEquipment_SpecialEquipmentId",
                table: "LandmarkObjectEquipment",
                column: "SpecialEquipmentId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectEquipmentHistory_LandmarkObjectEquipmentId",
                table: "LandmarkObjectEquipmentHistory",
                column: "LandmarkObjectEquipmentId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectEquipmentHistory_SiteId",
                table: "LandmarkObjectEquipmentHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectFireDepartment_LandmarkObjectId",
                table: "LandmarkObjectFireDepartment",
                column: "LandmarkObjectId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectFireDepartment_SiteId",
                table: "LandmarkObjectFireDepartment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectFireDepartmentOtherItem_LandmarkObjectFireDep~",
                table: "LandmarkObjectFireDepartmentOtherItem",
                column: "LandmarkObjectFireDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectFireDepartmentOtherItem_SiteId",
                table: "LandmarkObjectFireDepartmentOtherItem",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHazard_LandmarkObjectId",
                table: "LandmarkObjectHazard",
                column: "LandmarkObjectId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHazard_SiteId",
                table: "LandmarkObjectHazard",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHazardInnerItem_LandmarkObjectHazardId",
                table: "LandmarkObjectHazardInnerItem",
                column: "LandmarkObjectHazardId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHazardInnerItem_SiteId",
                table: "LandmarkObjectHazardInnerItem",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHistory_LandmarkObjectId",
                table: "LandmarkObjectHistory",
                column: "LandmarkObjectId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHistory_SiteId",
                table: "LandmarkObjectHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHistory_UserId",
                table: "LandmarkObjectHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectManagerTask_LandmarkObjectId",
                table: "LandmarkObjectManagerTask",
                column: "LandmarkObjectId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectManagerTask_RecipientId",
                table: "LandmarkObjectManagerTask",
                column: "RecipientId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectManagerTask_SenderId",
                table: "LandmarkObjectManagerTask",
                column: "SenderId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectManagerTask_SiteId",
                table: "LandmarkObjectManagerTask",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectManagerTaskAttachment_LandmarkObjectManagerTa~",
                table: "LandmarkObjectManagerTaskAttachment",
                column: "LandmarkObjectManagerTaskId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectManagerTaskAttachment_SiteId",
                table: "LandmarkObjectManagerTaskAttachment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectManagerTaskNoteHint_SiteId",
                table: "LandmarkObjectManagerTaskNoteHint",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectPreventiveFP_LandmarkObjectId",
                table: "LandmarkObjectPreventiveFP",
                column: "LandmarkObjectId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectPreventiveFP_SiteId",
                table: "LandmarkObjectPreventiveFP",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectPreventiveFPDistributor_LandmarkObjectPrevent~",
                table: "LandmarkObjectPreventiveFPDistributor",
                column: "LandmarkObjectPreventiveFPId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectPreventiveFPDistributor_SiteId",
                table: "LandmarkObjectPreventiveFPDistributor",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectRescue_LandmarkObjectId",
                table: "LandmarkObjectRescue",
                column: "LandmarkObjectId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectRescue_SiteId",
                table: "LandmarkObjectRescue",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectRescueWard_LandmarkObjectRescueId",
                table: "LandmarkObjectRescueWard",
                column: "LandmarkObjectRescueId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectRescueWard_SiteId",
                table: "LandmarkObjectRescueWard",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectShareConfiguration_DepartmentStationId",
                table: "LandmarkObjectShareConfiguration",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectShareConfiguration_LandmarkObjectId",
                table: "LandmarkObjectShareConfiguration",
                column: "LandmarkObjectId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectShareConfiguration_SiteId",
                table: "LandmarkObjectShareConfiguration",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectType_CategoryId",
                table: "LandmarkObjectType",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectType_Name_SiteId",
                table: "LandmarkObjectType",
                columns: new[] { "Name", "SiteId" },
                unique: true,
                filter: "(\"DeleteDate\" IS NULL)");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectType_SiteId",
                table: "LandmarkObjectType",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectType_SymbolId",
                table: "LandmarkObjectType",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_LardisConfiguration_SiteId",
                table: "LardisConfiguration",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Logo_SiteId",
                table: "Logo",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Map_CreatorDepartmentId",
                table: "Map",
                column: "CreatorDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_Map_CreatorUserId",
                table: "Map",
                column: "CreatorUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Map_MissionId_Name",
                table: "Map",
                columns: new[] { "MissionId", "Name" },
                unique: true,
                filter: "(\"DeleteDate\" IS NULL)");

            migrationBuilder.CreateIndex(
                name: "IX_Map_SiteId",
                table: "Map",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapElement_ClientId_SiteId",
                table: "MapElement",
                columns: new[] { "ClientId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MapElement_MapId",
                table: "MapElement",
                column: "MapId");

            migrationBuilder.CreateIndex(
                name: "IX_MapElement_SiteId",
                table: "MapElement",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapEvent_MapId",
                table: "MapEvent",
                column: "MapId");

            migrationBuilder.CreateIndex(
                name: "IX_MapEvent_SiteId",
                table: "MapEvent",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapEventBuffer_MapId",
                table: "MapEventBuffer",
                column: "MapId");

            migrationBuilder.CreateIndex(
                name: "IX_MapEventBuffer_SiteId",
                table: "MapEventBuffer",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapHistoricalVersion_CreatorDepartmentId",
                table: "MapHistoricalVersion",
                column: "CreatorDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_MapHistoricalVersion_CreatorUserId",
                table: "MapHistoricalVersion",
                column: "CreatorUserId");

            migrationBuilder.CreateIndex(
                name: "IX_MapHistoricalVersion_MapId",
                table: "MapHistoricalVersion",
                column: "MapId");

            migrationBuilder.CreateIndex(
                name: "IX_MapHistoricalVersion_MissionId",
                table: "MapHistoricalVersion",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MapHistoricalVersion_SiteId",
                table: "MapHistoricalVersion",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapLayer_ClientId_SiteId",
                table: "MapLayer",
                columns: new[] { "ClientId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MapLayer_MapId",
                table: "MapLayer",
                column: "MapId");

            migrationBuilder.CreateIndex(
                name: "IX_MapLayer_SiteId",
                table: "MapLayer",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapLinkedMap_ElementsMapId",
                table: "MapLinkedMap",
                column: "ElementsMapId");

            migrationBuilder.CreateIndex(
                name: "IX_MapLinkedMap_MapId_ElementsMapId",
                table: "MapLinkedMap",
                columns: new[] { "MapId", "ElementsMapId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MapLinkedMap_SiteId",
                table: "MapLinkedMap",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapMarker_MissionId",
                table: "MapMarker",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MapMarker_SiteId",
                table: "MapMarker",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapMarkerHistory_MapMarkerId",
                table: "MapMarkerHistory",
                column: "MapMarkerId");

            migrationBuilder.CreateIndex(
                name: "IX_MapMarkerHistory_SiteId",
                table: "MapMarkerHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayer_Name_GroupId_SiteId",
                table: "MapPredefinedLayer",
                columns: new[] { "Name", "GroupId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayer_Name_SiteId",
                table: "MapPredefinedLayer",
                columns: new[] { "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayer_SiteId",
                table: "MapPredefinedLayer",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayerGroup_Name_SiteId",
                table: "MapPredefinedLayerGroup",
                columns: new[] { "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayerGroup_ParentId",
                table: "MapPredefinedLayerGroup",
                column: "ParentId");

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayerGroup_SiteId",
                table: "MapPredefinedLayerGroup",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayerGroupLayer_MapPredefinedLayerGroupId",
                table: "MapPredefinedLayerGroupLayer",
                column: "MapPredefinedLayerGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayerGroupLayer_MapPredefinedLayerId",
                table: "MapPredefinedLayerGroupLayer",
                column: "MapPredefinedLayerId");

            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayerGroupLayer_SiteId",
                table: "MapPredefinedLayerGroupLayer",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapSetting_MapId_SiteId_SettingType",
                table: "MapSetting",
                columns: new[] { "MapId", "SiteId", "SettingType" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MapSetting_SiteId",
                table: "MapSetting",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapStreamLayerFeatures_Id_ExternalId",
                table: "MapStreamLayerFeatures",
                columns: new[] { "Id", "ExternalId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MapUserSetting_MapId",
                table: "MapUserSetting",
                column: "MapId");

            migrationBuilder.CreateIndex(
                name: "IX_MapUserSetting_SiteId",
                table: "MapUserSetting",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MapUserSetting_UserId",
                table: "MapUserSetting",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_Category",
                table: "Message",
                column: "Category");

            migrationBuilder.CreateIndex(
                name: "IX_Message_CreatorDepartmentStationId",
                table: "Message",
                column: "CreatorDepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_CreatorRoleId",
                table: "Message",
                column: "CreatorRoleId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_CreatorUserId",
                table: "Message",
                column: "CreatorUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_CrmTaskId",
                table: "Message",
                column: "CrmTaskId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_MessageGroupKey",
                table: "Message",
                column: "MessageGroupKey");

            migrationBuilder.CreateIndex(
                name: "IX_Message_MessageGroupKey_ParentMessageId_Category",
                table: "Message",
                columns: new[] { "MessageGroupKey", "ParentMessageId", "Category" });

            migrationBuilder.CreateIndex(
                name: "IX_Message_MessageSubTypeId",
                table: "Message",
                column: "MessageSubTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_MessageTypeId",
                table: "Message",
                column: "MessageTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_MissionId",
                table: "Message",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_ParentMessageId",
                table: "Message",
                column: "ParentMessageId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_ReceiverId",
                table: "Message",
                column: "ReceiverId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Message_SenderId",
                table: "Message",
                column: "SenderId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Message_SiteId_ExternalId_MissionId",
                table: "Message",
                columns: new[] { "SiteId", "ExternalId", "MissionId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_MessageAttachment_MessageId_ExternalId",
                table: "MessageAttachment",
                columns: new[] { "MessageId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_MessageAttachment_SiteId",
                table: "MessageAttachment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageFavouriteForRole_MessageId",
                table: "MessageFavouriteForRole",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageFavouriteForRole_RoleId",
                table: "MessageFavouriteForRole",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageFavouriteForRole_SiteId",
                table: "MessageFavouriteForRole",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageForTrainingSimulator_EventId",
                table: "MessageForTrainingSimulator",
                column: "EventId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageForTrainingSimulator_MessageId",
                table: "MessageForTrainingSimulator",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageForTrainingSimulator_SiteId",
                table: "MessageForTrainingSimulator",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageForTrainingSimulatorConnection_Item1Id",
                table: "MessageForTrainingSimulatorConnection",
                column: "Item1Id");

            migrationBuilder.CreateIndex(
                name: "IX_MessageForTrainingSimulatorConnection_Item2Id",
                table: "MessageForTrainingSimulatorConnection",
                column: "Item2Id");

            migrationBuilder.CreateIndex(
                name: "IX_MessageForTrainingSimulatorConnection_SiteId",
                table: "MessageForTrainingSimulatorConnection",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageHistory_MessageId",
                table: "MessageHistory",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageHistory_RoleId",
                table: "MessageHistory",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageHistory_SiteId",
                table: "MessageHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageHistory_UserId",
                table: "MessageHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageMarkerHistory_MessageId",
                table: "MessageMarkerHistory",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageMarkerHistory_SiteId",
                table: "MessageMarkerHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageNumber_MessageId",
                table: "MessageNumber",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageNumber_MissionId",
                table: "MessageNumber",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageNumber_ParentId",
                table: "MessageNumber",
                column: "ParentId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageNumber_SiteId",
                table: "MessageNumber",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_DepartmentStationId",
                table: "MessageReceiver",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_MissionResourceId",
                table: "MessageReceiver",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_OrganogramAreaId",
                table: "MessageReceiver",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_RoleId",
                table: "MessageReceiver",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_SiteId",
                table: "MessageReceiver",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiverGroup_Name_SiteId",
                table: "MessageReceiverGroup",
                columns: new[] { "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiverGroup_SiteId",
                table: "MessageReceiverGroup",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiverGroupMember_DepartmentStationId",
                table: "MessageReceiverGroupMember",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiverGroupMember_MessageReceiverGroupId",
                table: "MessageReceiverGroupMember",
                column: "MessageReceiverGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiverGroupMember_RoleId",
                table: "MessageReceiverGroupMember",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiverGroupMember_SiteId",
                table: "MessageReceiverGroupMember",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageRelation_MessageId",
                table: "MessageRelation",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageRelation_OtherMessageId",
                table: "MessageRelation",
                column: "OtherMessageId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageRelation_SiteId",
                table: "MessageRelation",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_DepartmentStationId",
                table: "MessageSender",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_MissionResourceId",
                table: "MessageSender",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_OrganogramAreaId",
                table: "MessageSender",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_RoleId",
                table: "MessageSender",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_SiteId",
                table: "MessageSender",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSubType_MessageTypeId",
                table: "MessageSubType",
                column: "MessageTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSubType_SiteId",
                table: "MessageSubType",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageType_DefaultSenderRoleId",
                table: "MessageType",
                column: "DefaultSenderRoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageType_SiteId_ExternalId",
                table: "MessageType",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_MessageTypeReceiver_MessageTypeId",
                table: "MessageTypeReceiver",
                column: "MessageTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageTypeReceiver_RoleId",
                table: "MessageTypeReceiver",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageTypeReceiver_SiteId",
                table: "MessageTypeReceiver",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_CreatorDepartmentId",
                table: "Mission",
                column: "CreatorDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_CreatorUserId",
                table: "Mission",
                column: "CreatorUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_DistrictId",
                table: "Mission",
                column: "DistrictId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_LockedByUserId",
                table: "Mission",
                column: "LockedByUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_MainDepartmentStationId",
                table: "Mission",
                column: "MainDepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_ParentMissionId",
                table: "Mission",
                column: "ParentMissionId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_PoliceOrganogramDepartmentId",
                table: "Mission",
                column: "PoliceOrganogramDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_PriorityId",
                table: "Mission",
                column: "PriorityId");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_SiteId_ExternalId",
                table: "Mission",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_CheckListId",
                table: "MissionChecklistState",
                column: "CheckListId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_DepartmentStationId",
                table: "MissionChecklistState",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_MissionId",
                table: "MissionChecklistState",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_SiteId",
                table: "MissionChecklistState",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionDepartmentData_DepartmentStationId",
                table: "MissionDepartmentData",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionDepartmentData_MissionId",
                table: "MissionDepartmentData",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionDepartmentData_SiteId",
                table: "MissionDepartmentData",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionEnforcementInformation_MissionId",
                table: "MissionEnforcementInformation",
                column: "MissionId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MissionEnforcementInformation_PoliceOrganogramDepartmentId",
                table: "MissionEnforcementInformation",
                column: "PoliceOrganogramDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionEnforcementInformation_SiteId",
                table: "MissionEnforcementInformation",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionEquipment_EquipmentId",
                table: "MissionEquipment",
                column: "EquipmentId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionEquipment_MissionId",
                table: "MissionEquipment",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionEquipment_SiteId",
                table: "MissionEquipment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionEquipmentResource_MissionEquipmentId",
                table: "MissionEquipmentResource",
                column: "MissionEquipmentId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionEquipmentResource_MissionResourceId",
                table: "MissionEquipmentResource",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionEquipmentResource_SiteId",
                table: "MissionEquipmentResource",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_MissionId",
                table: "MissionHistory",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_RoleId",
                table: "MissionHistory",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_SiteId",
                table: "MissionHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_UserId",
                table: "MissionHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionPriority_SiteId",
                table: "MissionPriority",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_DistrictId",
                table: "MissionResource",
                column: "DistrictId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_GroupingMissionResourceId",
                table: "MissionResource",
                column: "GroupingMissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_MissionId",
                table: "MissionResource",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_OrganogramAreaId",
                table: "MissionResource",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_RadioChannelId",
                table: "MissionResource",
                column: "RadioChannelId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_ResourceGroupTemplateId",
                table: "MissionResource",
                column: "ResourceGroupTemplateId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_ResourceId_MissionId",
                table: "MissionResource",
                columns: new[] { "ResourceId", "MissionId" },
                unique: true,
                filter: "(\"DeleteDate\" IS NULL)");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_ResourceTypeId",
                table: "MissionResource",
                column: "ResourceTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_SiteId",
                table: "MissionResource",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_SymbolId",
                table: "MissionResource",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceAlarmDateHistory_MissionId",
                table: "MissionResourceAlarmDateHistory",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceAlarmDateHistory_MissionResourceId",
                table: "MissionResourceAlarmDateHistory",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceAlarmDateHistory_SiteId",
                table: "MissionResourceAlarmDateHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceDevice_MissionResourceId",
                table: "MissionResourceDevice",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceDevice_SiteId",
                table: "MissionResourceDevice",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceExternalData_MissionResourceId",
                table: "MissionResourceExternalData",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceExternalData_SiteId",
                table: "MissionResourceExternalData",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceExternalDataHistory_MissionResourceExternalD~",
                table: "MissionResourceExternalDataHistory",
                column: "MissionResourceExternalDataId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceExternalDataHistory_SiteId",
                table: "MissionResourceExternalDataHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceHistoryV2_MissionResourceId",
                table: "MissionResourceHistoryV2",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceHistoryV2_RoleId",
                table: "MissionResourceHistoryV2",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceHistoryV2_SiteId",
                table: "MissionResourceHistoryV2",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceHistoryV2_UserId",
                table: "MissionResourceHistoryV2",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceMarkerHistory_MissionResourceId",
                table: "MissionResourceMarkerHistory",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceMarkerHistory_SiteId",
                table: "MissionResourceMarkerHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceMarkerHistory_SymbolId",
                table: "MissionResourceMarkerHistory",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourcePersonnel_MissionResourceId",
                table: "MissionResourcePersonnel",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourcePersonnel_PersonnelId",
                table: "MissionResourcePersonnel",
                column: "PersonnelId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourcePersonnel_SiteId",
                table: "MissionResourcePersonnel",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceSSRData_MissionResourceId",
                table: "MissionResourceSSRData",
                column: "MissionResourceId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceSSRData_SiteId",
                table: "MissionResourceSSRData",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceSSRResult_MissionResourceId",
                table: "MissionResourceSSRResult",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceSSRResult_MissionResourceSSRDataId",
                table: "MissionResourceSSRResult",
                column: "MissionResourceSSRDataId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceSSRResult_SiteId",
                table: "MissionResourceSSRResult",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStaticMapPosition_MapId",
                table: "MissionResourceStaticMapPosition",
                column: "MapId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStaticMapPosition_MissionResourceId_MapId_Si~",
                table: "MissionResourceStaticMapPosition",
                columns: new[] { "MissionResourceId", "MapId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStaticMapPosition_SiteId",
                table: "MissionResourceStaticMapPosition",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStaticMapPositionHistory_SiteId",
                table: "MissionResourceStaticMapPositionHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStatusHistory_MissionResourceId",
                table: "MissionResourceStatusHistory",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStatusHistory_OrganogramAreaId",
                table: "MissionResourceStatusHistory",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStatusHistory_RoleId",
                table: "MissionResourceStatusHistory",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStatusHistory_SiteId",
                table: "MissionResourceStatusHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceStatusHistory_UserId",
                table: "MissionResourceStatusHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceTargetPositionHistory_MissionResourceId",
                table: "MissionResourceTargetPositionHistory",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceTargetPositionHistory_SiteId",
                table: "MissionResourceTargetPositionHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_DepartmentStationId",
                table: "MissionShareConfiguration",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_MissionId",
                table: "MissionShareConfiguration",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_OrganogramAreaId",
                table: "MissionShareConfiguration",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_SiteId_ExternalId",
                table: "MissionShareConfiguration",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDevice_Imei_SiteId",
                table: "MobileDevice",
                columns: new[] { "Imei", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MobileDevice_SiteId_ExternalId",
                table: "MobileDevice",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "(\"ExternalId\" <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDevice_Udid_SiteId",
                table: "MobileDevice",
                columns: new[] { "Udid", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MobileDeviceDepartment_DepartmentStationId",
                table: "MobileDeviceDepartment",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDeviceDepartment_MobileDeviceId",
                table: "MobileDeviceDepartment",
                column: "MobileDeviceId");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDeviceDepartment_SiteId",
                table: "MobileDeviceDepartment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDeviceResource_MobileDeviceId",
                table: "MobileDeviceResource",
                column: "MobileDeviceId");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDeviceResource_ResourceId",
                table: "MobileDeviceResource",
                column: "ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDeviceResource_SiteId",
                table: "MobileDeviceResource",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_DepartmentStationId",
                table: "OrganogramArea",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_IsHiddenExternally",
                table: "OrganogramArea",
                column: "IsHiddenExternally");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_MissionId_ExternalId",
                table: "OrganogramArea",
                columns: new[] { "MissionId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_ParentAreaId",
                table: "OrganogramArea",
                column: "ParentAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_SiteId",
                table: "OrganogramArea",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_SymbolId",
                table: "OrganogramArea",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaHistory_DepartmentStationId",
                table: "OrganogramAreaHistory",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaHistory_OrganogramAreaId",
                table: "OrganogramAreaHistory",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaHistory_ParentAreaId",
                table: "OrganogramAreaHistory",
                column: "ParentAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaHistory_SiteId",
                table: "OrganogramAreaHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaHistory_SymbolId",
                table: "OrganogramAreaHistory",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaMarkerHistory_OrganogramAreaId",
                table: "OrganogramAreaMarkerHistory",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaMarkerHistory_SiteId",
                table: "OrganogramAreaMarkerHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaMarkerHistory_SymbolId",
                table: "OrganogramAreaMarkerHistory",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaPredefinedData_DepartmentStationId",
                table: "OrganogramAreaPredefinedData",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaPredefinedData_RadioChannelId",
                table: "OrganogramAreaPredefinedData",
                column: "RadioChannelId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaPredefinedData_SiteId",
                table: "OrganogramAreaPredefinedData",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramAreaPredefinedData_SymbolId",
                table: "OrganogramAreaPredefinedData",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramTemplateMission_MissionTemplateId",
                table: "OrganogramTemplateMission",
                column: "MissionTemplateId");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramTemplateMission_SiteId",
                table: "OrganogramTemplateMission",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Personnel_FirstName_LastName_ServiceType_SiteId",
                table: "Personnel",
                columns: new[] { "FirstName", "LastName", "ServiceType", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Personnel_ResourceTypeId",
                table: "Personnel",
                column: "ResourceTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Personnel_SiteId",
                table: "Personnel",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Personnel_SymbolId",
                table: "Personnel",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_Picture_SiteId",
                table: "Picture",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessage_CurrentSenderId",
                table: "PlannedMessage",
                column: "CurrentSenderId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessage_MessageSubTypeId",
                table: "PlannedMessage",
                column: "MessageSubTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessage_MessageTypeId",
                table: "PlannedMessage",
                column: "MessageTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessage_MissionId",
                table: "PlannedMessage",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessage_OriginalSenderId",
                table: "PlannedMessage",
                column: "OriginalSenderId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessage_SiteId",
                table: "PlannedMessage",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageAttachment_PlannedMessageId",
                table: "PlannedMessageAttachment",
                column: "PlannedMessageId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageAttachment_SiteId",
                table: "PlannedMessageAttachment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageReceiver_DepartmentStationId",
                table: "PlannedMessageReceiver",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageReceiver_MissionResourceId",
                table: "PlannedMessageReceiver",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageReceiver_OrganogramAreaId",
                table: "PlannedMessageReceiver",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageReceiver_PlannedMessageId",
                table: "PlannedMessageReceiver",
                column: "PlannedMessageId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageReceiver_RoleId",
                table: "PlannedMessageReceiver",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageReceiver_SiteId",
                table: "PlannedMessageReceiver",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageSender_DepartmentStationId",
                table: "PlannedMessageSender",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageSender_MissionResourceId",
                table: "PlannedMessageSender",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageSender_OrganogramAreaId",
                table: "PlannedMessageSender",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageSender_RoleId",
                table: "PlannedMessageSender",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_PlannedMessageSender_SiteId",
                table: "PlannedMessageSender",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_PredefinedEnforcementContact_SiteId",
                table: "PredefinedEnforcementContact",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_PredefinedMessage_MessageTypeId",
                table: "PredefinedMessage",
                column: "MessageTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_PredefinedMessage_SiteId",
                table: "PredefinedMessage",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_PredefinedResourceImportTypeMapping_SiteId",
                table: "PredefinedResourceImportTypeMapping",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_RadioChannel_SiteId_ExternalId",
                table: "RadioChannel",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "(\"ExternalId\" <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_RadioChannel_SiteId_Name",
                table: "RadioChannel",
                columns: new[] { "SiteId", "Name" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ReceivedDocumentArchiveSynchronizationEvent_SiteId",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Report_SiteId",
                table: "Report",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_DepartmentId",
                table: "Resource",
                column: "DepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_DistrictId",
                table: "Resource",
                column: "DistrictId");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_GroupingResourceId",
                table: "Resource",
                column: "GroupingResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_RadioChannelId",
                table: "Resource",
                column: "RadioChannelId");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_ResourceTypeId",
                table: "Resource",
                column: "ResourceTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                table: "Resource",
                columns: new[] { "SiteId", "ExternalId", "DeleteDate" },
                unique: true,
                filter: "(((\"ExternalId\")::text <> ''::text) AND (\"ExternalId\" IS NOT NULL) AND (\"DeleteDate\" IS NULL) AND (\"IsSingleMissionResource\" = false))");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_SymbolId",
                table: "Resource",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDevice_GroupingResourceId",
                table: "ResourceDevice",
                column: "GroupingResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDevice_MonitoringId_SiteId",
                table: "ResourceDevice",
                columns: new[] { "MonitoringId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDevice_ResourceId",
                table: "ResourceDevice",
                column: "ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDevice_SingleMissionResourceId",
                table: "ResourceDevice",
                column: "SingleMissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDevice_SiteId",
                table: "ResourceDevice",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDeviceHistory_GroupingResourceId",
                table: "ResourceDeviceHistory",
                column: "GroupingResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDeviceHistory_ResourceDeviceId",
                table: "ResourceDeviceHistory",
                column: "ResourceDeviceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDeviceHistory_ResourceId",
                table: "ResourceDeviceHistory",
                column: "ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDeviceHistory_SingleMissionResourceId",
                table: "ResourceDeviceHistory",
                column: "SingleMissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceDeviceHistory_SiteId",
                table: "ResourceDeviceHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceFMSHistory_ResourceDeviceId",
                table: "ResourceFMSHistory",
                column: "ResourceDeviceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceFMSHistory_ResourceId",
                table: "ResourceFMSHistory",
                column: "ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceFMSHistory_RoleId",
                table: "ResourceFMSHistory",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceFMSHistory_SiteId",
                table: "ResourceFMSHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceFMSHistory_UserId",
                table: "ResourceFMSHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupNameHint_SiteId",
                table: "ResourceGroupNameHint",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplate_DepartmentId",
                table: "ResourceGroupTemplate",
                column: "DepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplate_DistrictId",
                table: "ResourceGroupTemplate",
                column: "DistrictId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplate_RadioChannelId",
                table: "ResourceGroupTemplate",
                column: "RadioChannelId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplate_ResourceTypeId",
                table: "ResourceGroupTemplate",
                column: "ResourceTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplate_ServiceType_Name_SiteId",
                table: "ResourceGroupTemplate",
                columns: new[] { "ServiceType", "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplate_SiteId",
                table: "ResourceGroupTemplate",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplate_SymbolId",
                table: "ResourceGroupTemplate",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplateDevice_ResourceDeviceId",
                table: "ResourceGroupTemplateDevice",
                column: "ResourceDeviceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplateDevice_ResourceGroupTemplateId",
                table: "ResourceGroupTemplateDevice",
                column: "ResourceGroupTemplateId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplateDevice_SiteId",
                table: "ResourceGroupTemplateDevice",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplateMember_ResourceGroupTemplateId",
                table: "ResourceGroupTemplateMember",
                column: "ResourceGroupTemplateId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplateMember_ResourceId",
                table: "ResourceGroupTemplateMember",
                column: "ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceGroupTemplateMember_SiteId",
                table: "ResourceGroupTemplateMember",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_DepartmentId",
                table: "ResourceHistory",
                column: "DepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_DistrictId",
                table: "ResourceHistory",
                column: "DistrictId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_GroupingResourceId",
                table: "ResourceHistory",
                column: "GroupingResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_RadioChannelId",
                table: "ResourceHistory",
                column: "RadioChannelId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_ResourceId",
                table: "ResourceHistory",
                column: "ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_ResourceTypeId",
                table: "ResourceHistory",
                column: "ResourceTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_RoleId",
                table: "ResourceHistory",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_SiteId",
                table: "ResourceHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_SymbolId",
                table: "ResourceHistory",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceHistory_UserId",
                table: "ResourceHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourcePositionHistory_ResourceDeviceId",
                table: "ResourcePositionHistory",
                column: "ResourceDeviceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourcePositionHistory_ResourceId",
                table: "ResourcePositionHistory",
                column: "ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourcePositionHistory_RoleId",
                table: "ResourcePositionHistory",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourcePositionHistory_SiteId",
                table: "ResourcePositionHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourcePositionHistory_UserId",
                table: "ResourcePositionHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceSpecialEquipment_ResourceId",
                table: "ResourceSpecialEquipment",
                column: "ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceSpecialEquipment_SiteId",
                table: "ResourceSpecialEquipment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceSpecialEquipment_SpecialEquipmentId",
                table: "ResourceSpecialEquipment",
                column: "SpecialEquipmentId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceStream_ResourceId",
                table: "ResourceStream",
                column: "ResourceId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ResourceStream_SiteId",
                table: "ResourceStream",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceStreamUrl_ExternalId_SiteId",
                table: "ResourceStreamUrl",
                columns: new[] { "ExternalId", "SiteId" },
                unique: true,
                filter: "(\"ExternalId\" <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceStreamUrl_ResourceStreamId",
                table: "ResourceStreamUrl",
                column: "ResourceStreamId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceStreamUrl_SiteId",
                table: "ResourceStreamUrl",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceStreamUrl_VideoStreamUrlId",
                table: "ResourceStreamUrl",
                column: "VideoStreamUrlId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceTelemetryData_SiteId",
                table: "ResourceTelemetryData",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceType_SiteId_ExternalId",
                table: "ResourceType",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceType_SymbolId",
                table: "ResourceType",
                column: "SymbolId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceType_Type_ServiceType_SiteId",
                table: "ResourceType",
                columns: new[] { "Type", "ServiceType", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ResourceView_SiteId",
                table: "ResourceView",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Role_SiteId",
                table: "Role",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleActiveDirectoryGroup_ActiveDirectoryGroupId",
                table: "RoleActiveDirectoryGroup",
                column: "ActiveDirectoryGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleActiveDirectoryGroup_RoleId",
                table: "RoleActiveDirectoryGroup",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleActiveDirectoryGroup_SiteId",
                table: "RoleActiveDirectoryGroup",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleDepartmentStation_DepartmentStationId",
                table: "RoleDepartmentStation",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleDepartmentStation_RoleId",
                table: "RoleDepartmentStation",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleDepartmentStation_SiteId",
                table: "RoleDepartmentStation",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleResourceType_ResourceTypeId",
                table: "RoleResourceType",
                column: "ResourceTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleResourceType_RoleId",
                table: "RoleResourceType",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleResourceType_SiteId",
                table: "RoleResourceType",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SecurityToken_DepartmentStationId",
                table: "SecurityToken",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_SecurityToken_SiteId",
                table: "SecurityToken",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SecurityToken_UserId",
                table: "SecurityToken",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_SentDocumentArchiveSynchronizationEvent_MissionId",
                table: "SentDocumentArchiveSynchronizationEvent",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_SentDocumentArchiveSynchronizationEvent_SiteId",
                table: "SentDocumentArchiveSynchronizationEvent",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationEvent_MissionId",
                table: "SimulationEvent",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationEvent_SiteId",
                table: "SimulationEvent",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationInformation_MissionId",
                table: "SimulationInformation",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationInformation_SiteId",
                table: "SimulationInformation",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_MessageId",
                table: "SimulationMessage",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_MessageSubTypeId",
                table: "SimulationMessage",
                column: "MessageSubTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_MessageTypeId",
                table: "SimulationMessage",
                column: "MessageTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_MissionId",
                table: "SimulationMessage",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_ReceiverId",
                table: "SimulationMessage",
                column: "ReceiverId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_ResponsibleRoleId",
                table: "SimulationMessage",
                column: "ResponsibleRoleId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_SenderId",
                table: "SimulationMessage",
                column: "SenderId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_SimulationEventId",
                table: "SimulationMessage",
                column: "SimulationEventId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_SiteId",
                table: "SimulationMessage",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageAttachment_SimulationMessageId",
                table: "SimulationMessageAttachment",
                column: "SimulationMessageId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageAttachment_SiteId",
                table: "SimulationMessageAttachment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageReceiver_DepartmentStationId",
                table: "SimulationMessageReceiver",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageReceiver_MissionResourceId",
                table: "SimulationMessageReceiver",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageReceiver_OrganogramAreaId",
                table: "SimulationMessageReceiver",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageReceiver_RoleId",
                table: "SimulationMessageReceiver",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageReceiver_SiteId",
                table: "SimulationMessageReceiver",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageSender_DepartmentStationId",
                table: "SimulationMessageSender",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageSender_MissionResourceId",
                table: "SimulationMessageSender",
                column: "MissionResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageSender_OrganogramAreaId",
                table: "SimulationMessageSender",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageSender_RoleId",
                table: "SimulationMessageSender",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessageSender_SiteId",
                table: "SimulationMessageSender",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationTimer_MissionId_SiteId",
                table: "SimulationTimer",
                columns: new[] { "MissionId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SimulationTimer_SiteId",
                table: "SimulationTimer",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SimulationWeather_MissionId_SiteId",
                table: "SimulationWeather",
                columns: new[] { "MissionId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SimulationWeather_SiteId",
                table: "SimulationWeather",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Site_Code",
                table: "Site",
                column: "Code",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Site_IsSystem",
                table: "Site",
                column: "IsSystem",
                unique: true,
                filter: "(\"IsSystem\" = true)");

            migrationBuilder.CreateIndex(
                name: "IX_Site_Name",
                table: "Site",
                column: "Name",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SiteSetting_Key_SiteId",
                table: "SiteSetting",
                columns: new[] { "Key", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SiteSetting_SiteId",
                table: "SiteSetting",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SpecialEquipment_SiteId",
                table: "SpecialEquipment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Symbol_PredefinedSymbol_SiteId",
                table: "Symbol",
                columns: new[] { "PredefinedSymbol", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Symbol_SiteId",
                table: "Symbol",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SymbolDefinitions_SiteId",
                table: "SymbolDefinitions",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationClient_SiteId",
                table: "SynchronizationClient",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationClientAvailableDepartmentStation_DepartmentS~",
                table: "SynchronizationClientAvailableDepartmentStation",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationClientAvailableDepartmentStation_SiteId",
                table: "SynchronizationClientAvailableDepartmentStation",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationClientEvents_MissionId",
                table: "SynchronizationClientEvents",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationClientEvents_SiteId",
                table: "SynchronizationClientEvents",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationClientMissions_MissionId_SiteId",
                table: "SynchronizationClientMissions",
                columns: new[] { "MissionId", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationClientMissions_SiteId",
                table: "SynchronizationClientMissions",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationConfiguration_ClientName_ConfigurationType",
                table: "SynchronizationConfiguration",
                columns: new[] { "ClientName", "ConfigurationType" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMaster_SiteId",
                table: "SynchronizationMaster",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientDepartmentStation_DepartmentStat~",
                table: "SynchronizationMasterClientDepartmentStation",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientDepartmentStation_SiteId",
                table: "SynchronizationMasterClientDepartmentStation",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientDepartmentStation_Synchronizatio~",
                table: "SynchronizationMasterClientDepartmentStation",
                column: "SynchronizationMasterClientId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_LastPublishedDate",
                table: "SynchronizationMasterClientMissions",
                column: "LastPublishedDate");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_MissionId_SiteId_Synchr~",
                table: "SynchronizationMasterClientMissions",
                columns: new[] { "MissionId", "SiteId", "SynchronizationClientId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_SiteId",
                table: "SynchronizationMasterClientMissions",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId",
                table: "SynchronizationMasterClientMissions",
                column: "SynchronizationClientId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClients_Name_SiteId",
                table: "SynchronizationMasterClients",
                columns: new[] { "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClients_SiteId",
                table: "SynchronizationMasterClients",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterEvents_MissionId",
                table: "SynchronizationMasterEvents",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterEvents_SiteId",
                table: "SynchronizationMasterEvents",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_TrainingSimulatorTimer_MissionId",
                table: "TrainingSimulatorTimer",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_TrainingSimulatorTimer_SiteId",
                table: "TrainingSimulatorTimer",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_TranslationOverwrites_SiteId",
                table: "TranslationOverwrites",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_User_SiteId_Initials",
                table: "User",
                columns: new[] { "SiteId", "Initials" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_UserDepartmentStation_DepartmentStationId",
                table: "UserDepartmentStation",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_UserDepartmentStation_SiteId",
                table: "UserDepartmentStation",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_UserDepartmentStation_UserId",
                table: "UserDepartmentStation",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_UserRefreshToken_SiteId",
                table: "UserRefreshToken",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_UserRefreshToken_UserId",
                table: "UserRefreshToken",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_UserResourceRole_RoleId",
                table: "UserResourceRole",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_UserResourceRole_SiteId",
                table: "UserResourceRole",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_UserResourceRole_UserId",
                table: "UserResourceRole",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_UserResourceType_ResourceTypeId",
                table: "UserResourceType",
                column: "ResourceTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_UserResourceType_SiteId",
                table: "UserResourceType",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_UserResourceType_UserId",
                table: "UserResourceType",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_UserRole_RoleId",
                table: "UserRole",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_UserRole_SiteId",
                table: "UserRole",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_UserRole_UserId",
                table: "UserRole",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_UserSetting_SiteId",
                table: "UserSetting",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_UserSetting_UserId_Key_SiteId",
                table: "UserSetting",
                columns: new[] { "UserId", "Key", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_UserTypeActiveDirectoryGroup_ActiveDirectoryGroupId",
                table: "UserTypeActiveDirectoryGroup",
                column: "ActiveDirectoryGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_UserTypeActiveDirectoryGroup_SiteId",
                table: "UserTypeActiveDirectoryGroup",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_CollectionPointTriageId",
                table: "Victim",
                column: "CollectionPointTriageId");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_DoctorResourceId",
                table: "Victim",
                column: "DoctorResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_LandmarkObjectId",
                table: "Victim",
                column: "LandmarkObjectId");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_MissionId_ExternalId",
                table: "Victim",
                columns: new[] { "MissionId", "ExternalId" },
                unique: true,
                filter: "(((\"ExternalId\")::text <> ''::text) AND (\"DeleteDate\" IS NULL))");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_ParametersId",
                table: "Victim",
                column: "ParametersId");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_SectorId",
                table: "Victim",
                column: "SectorId");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_SiteId",
                table: "Victim",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_TransportResourceId",
                table: "Victim",
                column: "TransportResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimDiagnoseHint_SiteId",
                table: "VictimDiagnoseHint",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimFavouriteForRole_RoleId",
                table: "VictimFavouriteForRole",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimFavouriteForRole_SiteId",
                table: "VictimFavouriteForRole",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimFavouriteForRole_VictimId",
                table: "VictimFavouriteForRole",
                column: "VictimId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimHistory_RoleId",
                table: "VictimHistory",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimHistory_SiteId",
                table: "VictimHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimHistory_UserId",
                table: "VictimHistory",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimHistory_VictimId",
                table: "VictimHistory",
                column: "VictimId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimInjuryPoint_SiteId",
                table: "VictimInjuryPoint",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimInjuryPoint_VictimId",
                table: "VictimInjuryPoint",
                column: "VictimId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimMarkerHistory_SiteId",
                table: "VictimMarkerHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimMarkerHistory_VictimId",
                table: "VictimMarkerHistory",
                column: "VictimId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimObservationHint_SiteId",
                table: "VictimObservationHint",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimParameters_SiteId",
                table: "VictimParameters",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimTelemetryData_SiteId",
                table: "VictimTelemetryData",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimTriageHistory_CollectionPointTriageId",
                table: "VictimTriageHistory",
                column: "CollectionPointTriageId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimTriageHistory_SiteId",
                table: "VictimTriageHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimTriageHistory_VictimId",
                table: "VictimTriageHistory",
                column: "VictimId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimTriageLocation_SiteId",
                table: "VictimTriageLocation",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VideoStreamUrl_Name_SiteId",
                table: "VideoStreamUrl",
                columns: new[] { "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_VideoStreamUrl_SiteId_ExternalId",
                table: "VideoStreamUrl",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "((\"ExternalId\")::text <> ''::text)");
        }


        /// <inheritdoc />
        protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Down undoes the whole first schema, so rolling back to it leaves the database
            // without any of these tables. The drops run top to bottom in one fixed order. A table
            // may only be dropped once every table holding a foreign key to it is already gone.
            // PostgreSQL rejects a plain DROP TABLE while another table still references it, and
            // the migration then fails at that statement.
            migrationBuilder.DropTable(
                name: "AbbreviationDescription");

            migrationBuilder.DropTable(
                name: "ActiveDirectoryGroupCache");

            migrationBuilder.DropTable(
                name: "ActiveDirectoryUserCache");

            migrationBuilder.DropTable(
                name: "Address");

            migrationBuilder.DropTable(
                name: "AlarmDetail");

            migrationBuilder.DropTable(
                name: "AlarmKeyword");

            migrationBuilder.DropTable(
                name: "ApplicationEventLog");

            migrationBuilder.DropTable(
                name: "ApplicationState");

            migrationBuilder.DropTable(
                name: "AppSettings");

            migrationBuilder.DropTable(
                name: "Blacklist");

            migrationBuilder.DropTable(
                name: "BranemexAgentStatus");

            migrationBuilder.DropTable(
                name: "BraneMexLiveApiUser");

            migrationBuilder.DropTable(
                name: "ColorEntity");

            migrationBuilder.DropTable(
                name: "CommunicationDevice");

            migrationBuilder.DropTable(
                name: "CrmShiftScheduleEntry");

            migrationBuilder.DropTable(
                name: "CrmShiftScheduleRole");

            migrationBuilder.DropTable(
                name: "DamageMarkerHistory");

            migrationBuilder.DropTable(
                name: "DatabaseEventLog");

            migrationBuilder.DropTable(
                name: "DepartmentSetting");

            migrationBuilder.DropTable(
                name: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropTable(
                name: "DistrictDistance");

            migrationBuilder.DropTable(
                name: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropTable(
                name: "DocumentArchiveShare");

            migrationBuilder.DropTable(
                name: "DaltarixLayerSettings");

            migrationBuilder.DropTable(
                name: "ElsMissionTakeOverHistory");

            migrationBuilder.DropTable(
                name: "Email");

            migrationBuilder.DropTable(
                name: "EnforcementContact");

            migrationBuilder.DropTable(
                name: "EnforcementTask");

            migrationBuilder.DropTable(
                name: "EntityExtendedProperty");

            // Table names are passed exactly as they appear in the model, mixed case included. The
            // provider quotes them, so a name here must match the created table's case exactly, or
            // the drop looks for a table that does not exist.
            migrationBuilder.DropTable(
                name: "EwsTokenCacheEntities");

            migrationBuilder.DropTable(
                name: "Filter");

            migrationBuilder.DropTable(
                name: "InputForms");

            migrationBuilder.DropTable(
                name: "LandmarkObjectContactEntry");

            migrationBuilder.DropTable(
                name: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropTable(
                name: "LandmarkObjectDocument");

            migrationBuilder.DropTable(
                name: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropTable(
                name: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropTable(
                name: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropTable(
                name: "LandmarkObjectHistory");

            migrationBuilder.DropTable(
                name: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropTable(
                name: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropTable(
                name: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropTable(
                name: "LandmarkObjectRescueWard");

            migrationBuilder.DropTable(
                name: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropTable(
                name: "LardisConfiguration");

            migrationBuilder.DropTable(
                name: "LicenseActivation");

            migrationBuilder.DropTable(
                name: "Logo");

            // The plural names (MANVs, SymbolDefinitions, EwsTokenCacheEntities, Counties) are
            // real table names as created. They must not be changed to match the singular pattern,
            // or the drop targets a missing table.
            migrationBuilder.DropTable(
                name: "MANVs");

            migrationBuilder.DropTable(
                name: "MapElement");

            migrationBuilder.DropTable(
                name: "MapEvent");

            migrationBuilder.DropTable(
                name: "MapEventBuffer");

            migrationBuilder.DropTable(
                name: "MapHistoricalVersion");

            migrationBuilder.DropTable(
                name: "MapLayer");

            migrationBuilder.DropTable(
                name: "MapLinkedMap");

            migrationBuilder.DropTable(
                name: "MapMarkerHistory");

            migrationBuilder.DropTable(
                name: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropTable(
                name: "MapSetting");

            migrationBuilder.DropTable(
                name: "MapStreamLayerFeatures");

            migrationBuilder.DropTable(
                name: "MapUserSetting");

            migrationBuilder.DropTable(
                name: "MessageAttachment");

            migrationBuilder.DropTable(
                name: "MessageFavouriteForRole");

            migrationBuilder.DropTable(
                name: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropTable(
                name: "MessageHistory");

            migrationBuilder.DropTable(
                name: "MessageMarkerHistory");

            migrationBuilder.DropTable(
                name: "MessageNumber");

            migrationBuilder.DropTable(
                name: "MessageReceiverGroupMember");

            migrationBuilder.DropTable(
                name: "MessageRelation");

            migrationBuilder.DropTable(
                name: "MessageTypeReceiver");

            migrationBuilder.DropTable(
                name: "MissionChecklistState");

            migrationBuilder.DropTable(
                name: "MissionDepartmentData");

            migrationBuilder.DropTable(
                name: "MissionEnforcementInformation");

            migrationBuilder.DropTable(
                name: "MissionEquipmentResource");

            migrationBuilder.DropTable(
                name: "MissionHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceDevice");

            migrationBuilder.DropTable(
                name: "MissionResourceExternalDataHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceHistoryV2");

            migrationBuilder.DropTable(
                name: "MissionResourceMarkerHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceSSRResult");

            migrationBuilder.DropTable(
                name: "MissionResourceStaticMapPosition");

            migrationBuilder.DropTable(
                name: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceStatusHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropTable(
                name: "MissionShareConfiguration");

            migrationBuilder.DropTable(
                name: "MobileDeviceDepartment");

            migrationBuilder.DropTable(
                name: "MobileDeviceResource");

            migrationBuilder.DropTable(
                name: "OrganogramAreaHistory");

            migrationBuilder.DropTable(
                name: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropTable(
                name: "OrganogramAreaPredefinedData");

            migrationBuilder.DropTable(
                name: "OrganogramTemplateMission");

            migrationBuilder.DropTable(
                name: "Picture");

            migrationBuilder.DropTable(
                name: "PlannedMessageAttachment");

            migrationBuilder.DropTable(
                name: "PlannedMessageReceiver");

            migrationBuilder.DropTable(
                name: "PredefinedEnforcementContact");

            migrationBuilder.DropTable(
                name: "PredefinedMessage");

            migrationBuilder.DropTable(
                name: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropTable(
                name: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropTable(
                name: "Report");

            migrationBuilder.DropTable(
                name: "ResourceDeviceHistory");

            migrationBuilder.DropTable(
                name: "ResourceFMSHistory");

            migrationBuilder.DropTable(
                name: "ResourceGroupNameHint");

            migrationBuilder.DropTable(
                name: "ResourceGroupTemplateDevice");

            migrationBuilder.DropTable(
                name: "ResourceGroupTemplateMember");

            migrationBuilder.DropTable(
                name: "ResourceHistory");

            migrationBuilder.DropTable(
                name: "ResourcePositionHistory");

            migrationBuilder.DropTable(
                name: "ResourceSpecialEquipment");

            migrationBuilder.DropTable(
                name: "ResourceStreamUrl");

            migrationBuilder.DropTable(
                name: "ResourceTelemetryData");

            migrationBuilder.DropTable(
                name: "ResourceView");

            migrationBuilder.DropTable(
                name: "RoleActiveDirectoryGroup");

            migrationBuilder.DropTable(
                name: "RoleDepartmentStation");

            migrationBuilder.DropTable(
                name: "RoleResourceType");

            migrationBuilder.DropTable(
                name: "SecurityToken");

            migrationBuilder.DropTable(
                name: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropTable(
                name: "SimulationInformation");

            migrationBuilder.DropTable(
                name: "SimulationMessageAttachment");

            migrationBuilder.DropTable(
                name: "SimulationTimer");

            migrationBuilder.DropTable(
                name: "SimulationWeather");

            migrationBuilder.DropTable(
                name: "SiteSetting");

            migrationBuilder.DropTable(
                name: "SymbolDefinitions");

            migrationBuilder.DropTable(
                name: "SynchronizationClient");

            migrationBuilder.DropTable(
                name: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropTable(
                name: "SynchronizationClientEvents");

            migrationBuilder.DropTable(
                name: "SynchronizationClientMissions");

            migrationBuilder.DropTable(
                name: "SynchronizationConfiguration");

            migrationBuilder.DropTable(
                name: "SynchronizationMaster");

            migrationBuilder.DropTable(
                name: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropTable(
                name: "SynchronizationMasterClientMissions");

            migrationBuilder.DropTable(
                name: "SynchronizationMasterEvents");

            migrationBuilder.DropTable(
                name: "TelematicsDeviceStatus");

            migrationBuilder.DropTable(
                name: "TrainingSimulatorTimer");

            migrationBuilder.DropTable(
                name: "TranslationOverwrites");

            migrationBuilder.DropTable(
                name: "UserDepartmentStation");

            migrationBuilder.DropTable(
                name: "UserRefreshToken");

            migrationBuilder.DropTable(
                name: "UserResourceRole");

            migrationBuilder.DropTable(
                name: "UserResourceType");

            migrationBuilder.DropTable(
                name: "UserRole");

            migrationBuilder.DropTable(
                name: "UserSetting");

            migrationBuilder.DropTable(
                name: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropTable(
                name: "VictimDiagnoseHint");

            migrationBuilder.DropTable(
                name: "VictimFavouriteForRole");

            migrationBuilder.DropTable(
                name: "VictimHistory");

            migrationBuilder.DropTable(
                name: "VictimInjuryPoint");

            migrationBuilder.DropTable(
                name: "VictimMarkerHistory");

            migrationBuilder.DropTable(
                name: "VictimObservationHint");

            migrationBuilder.DropTable(
                name: "VictimTelemetryData");

            migrationBuilder.DropTable(
                name: "VictimTriageHistory");

            // From here the order matters. Each table below is dropped only after the tables above
            // that point at it. For example, VictimHistory, VictimInjuryPoint and
            // VictimTriageHistory all go above Victim. Moving any drop upward past one of its
            // dependents breaks the rollback.
            migrationBuilder.DropTable(
                name: "City");

            migrationBuilder.DropTable(
                name: "CrmShiftDefinition");

            migrationBuilder.DropTable(
                name: "Damage");

            migrationBuilder.DropTable(
                name: "ExtendedProperty");

            // MissionResourcePersonnel sits between the leaf block and the landmark object
            // parents. It must stay above Personnel and MissionResource, which are dropped further
            // down.
            migrationBuilder.DropTable(
                name: "MissionResourcePersonnel");

            migrationBuilder.DropTable(
                name: "LandmarkObjectContact");

            migrationBuilder.DropTable(
                name: "LandmarkObjectDocumentType");

            migrationBuilder.DropTable(
                name: "LandmarkObjectEquipment");

            migrationBuilder.DropTable(
                name: "LandmarkObjectFireDepartment");

            migrationBuilder.DropTable(
                name: "LandmarkObjectHazard");

            migrationBuilder.DropTable(
                name: "LandmarkObjectManagerTask");

            migrationBuilder.DropTable(
                name: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropTable(
                name: "LandmarkObjectRescue");

            // MapMarker and the predefined layer tables go before Map. The marker, layer and
            // history tables in the first block must already be gone when these run.
            migrationBuilder.DropTable(
                name: "MapMarker");

            migrationBuilder.DropTable(
                name: "MapPredefinedLayerGroup");

            migrationBuilder.DropTable(
                name: "MapPredefinedLayer");

            migrationBuilder.DropTable(
                name: "MessageForTrainingSimulator");

            migrationBuilder.DropTable(
                name: "MessageReceiverGroup");

            migrationBuilder.DropTable(
                name: "Checklist");

            migrationBuilder.DropTable(
                name: "MissionEquipment");

            migrationBuilder.DropTable(
                name: "MissionResourceExternalData");

            migrationBuilder.DropTable(
                name: "MissionResourceSSRData");

            // Map is dropped only after every Map* child above, such as MapElement, MapLayer,
            // MapLinkedMap and MapMarker.
            migrationBuilder.DropTable(
                name: "Map");

            migrationBuilder.DropTable(
                name: "MobileDevice");

            migrationBuilder.DropTable(
                name: "PlannedMessage");

            migrationBuilder.DropTable(
                name: "ResourceDevice");

            migrationBuilder.DropTable(
                name: "ResourceStream");

            migrationBuilder.DropTable(
                name: "VideoStreamUrl");

            migrationBuilder.DropTable(
                name: "SimulationMessage");

            migrationBuilder.DropTable(
                name: "SynchronizationMasterClients");

            // ActiveDirectoryGroup follows the RoleActiveDirectoryGroup,
            // UserTypeActiveDirectoryGroup and DepartmentStationActiveDirectoryGroup link tables
            // dropped earlier.
            migrationBuilder.DropTable(
                name: "ActiveDirectoryGroup");

            migrationBuilder.DropTable(
                name: "Victim");

            migrationBuilder.DropTable(
                name: "CrmShiftSchedule");

            migrationBuilder.DropTable(
                name: "Personnel");

            migrationBuilder.DropTable(
                name: "SpecialEquipment");

            migrationBuilder.DropTable(
                name: "PlannedMessageSender");

            // Message is dropped after its attachment, history, relation and marker tables. Its
            // own parents, MessageReceiver, MessageSender, MessageSubType and MessageType, follow
            // below in that order. MessageType therefore comes after MessageSubType.
            migrationBuilder.DropTable(
                name: "Message");

            migrationBuilder.DropTable(
                name: "SimulationEvent");

            migrationBuilder.DropTable(
                name: "SimulationMessageReceiver");

            migrationBuilder.DropTable(
                name: "SimulationMessageSender");

            // LandmarkObject goes only after all LandmarkObject* detail tables above. It must also
            // stay above LandmarkObjectType and LandmarkObjectCategory, which come later.
            migrationBuilder.DropTable(
                name: "LandmarkObject");

            migrationBuilder.DropTable(
                name: "VictimParameters");

            migrationBuilder.DropTable(
                name: "VictimTriageLocation");

            migrationBuilder.DropTable(
                name: "CrmTask");

            migrationBuilder.DropTable(
                name: "MessageReceiver");

            migrationBuilder.DropTable(
                name: "MessageSender");

            migrationBuilder.DropTable(
                name: "MessageSubType");

            migrationBuilder.DropTable(
                name: "LandmarkObjectType");

            migrationBuilder.DropTable(
                name: "CrmTimelineEvent");

            // MissionResource stays above Resource and Mission. Its history, device and position
            // tables were all dropped earlier.
            migrationBuilder.DropTable(
                name: "MissionResource");

            migrationBuilder.DropTable(
                name: "MessageType");

            migrationBuilder.DropTable(
                name: "LandmarkObjectCategory");

            migrationBuilder.DropTable(
                name: "OrganogramArea");

            migrationBuilder.DropTable(
                name: "ResourceGroupTemplate");

            // Resource, Role and Mission sit near the bottom because many link and history tables
            // refer to them. Any new table referencing one of these must be dropped above this
            // point.
            migrationBuilder.DropTable(
                name: "Resource");

            migrationBuilder.DropTable(
                name: "Role");

            migrationBuilder.DropTable(
                name: "Mission");

            migrationBuilder.DropTable(
                name: "RadioChannel");

            migrationBuilder.DropTable(
                name: "ResourceType");

            // DepartmentStation, District, User, Symbol, Counties and Site are the most widely
            // referenced tables, so they come last. Site is dropped at the very end, after
            // everything that could still depend on it.
            migrationBuilder.DropTable(
                name: "DepartmentStation");

            migrationBuilder.DropTable(
                name: "District");

            migrationBuilder.DropTable(
                name: "MissionPriority");

            migrationBuilder.DropTable(
                name: "User");

            migrationBuilder.DropTable(
                name: "Symbol");

            migrationBuilder.DropTable(
                name: "Counties");

            migrationBuilder.DropTable(
                name: "Site");
        }
    }
}
