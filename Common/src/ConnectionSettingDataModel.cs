using Common.Enums;
using Microsoft.Data.SqlClient;
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using Common.Attributes;

namespace Common;

/// <summary>
/// Connection settings for one SQL Server database. Reading a connection string splits host and
/// port; GetConnectionString joins them again.
/// </summary>
public class ConnectionSettingDataModel
{
    #region Constructors

    public ConnectionSettingDataModel()
    {
        // Each new instance gets a unique Id; the connection-string constructors use the name as
        // Id instead.
        Id = Guid.NewGuid().ToString();
    }

    public ConnectionSettingDataModel(string name, string connectionString, string databaseForFallback = "")
                : this(name, new SqlConnectionStringBuilder(connectionString), databaseForFallback)
    {
    }

    public ConnectionSettingDataModel(string name, SqlConnectionStringBuilder connectionStringBuilder, string databaseForFallback ="", bool fromAppConfigFile = false)
    {
        // Id equals the name here, so two settings built with the same name share an Id.
        Name = Id = name;

        DatabaseName = connectionStringBuilder.InitialCatalog;
        DataSource = connectionStringBuilder.DataSource;
        Port = string.Empty;
        // Only "host,port" with exactly one comma is split, e.g. "dbserver,1433" gives DataSource
        // "dbserver" and Port "1433"; any other form stays whole in DataSource.
        if (DataSource.Contains(","))
        {
            string[] split = DataSource.Split(',');
            if (split.Count() == 2)
            {
                DataSource = split[0];
                Port = split[1];
            }
        }

        Login = connectionStringBuilder.UserID;
        Password = connectionStringBuilder.Password;
        IntegratedSecurity = connectionStringBuilder.IntegratedSecurity;
        DatabaseFile = connectionStringBuilder.AttachDBFilename;

        // True when integrated security is off and either login or password is missing, or both
        // are "BrineRio". Example: login "sa" with an empty password counts as BrineRio
        // authentication.
        BrineRioAuthentication = !connectionStringBuilder.IntegratedSecurity && (!(!string.IsNullOrEmpty(Login) && !string.IsNullOrEmpty(Password)) || (Login == "BrineRio" && Password == "BrineRio"));

        DatabaseForFallback = databaseForFallback;


        FromAppConfigFile = fromAppConfigFile;
    }

    #endregion

    /// <summary>
    /// Gets the complete connection string depending on the specified connection type.
    /// </summary>
    /// <param name="connectionType">The connection type.</param>
    /// <param name="getDbFilesDirectoriesCanThrowException"></param>
    /// <returns>The connection string.</returns>
    /// <exception cref="Exception"></exception>
    public string GetConnectionString(ConnectionTypeEnum? connectionType = ConnectionTypeEnum.CommandX, bool getDbFilesDirectoriesCanThrowException = true, bool isServiceExectuing = false)
    {
        // A null connection type counts as the enum's zero value. Without an archive database name
        // the archive connection string is empty rather than pointing at DatabaseName.
        if (connectionType.GetValueOrDefault() == ConnectionTypeEnum.DocumentArchive && string.IsNullOrEmpty(DatabaseNameForDocumentArchive))
        {
            return string.Empty;
        }
        else
        {

            var builder = new SqlConnectionStringBuilder();
            builder.UserID = Login ?? string.Empty;
            builder.Password = Password ?? string.Empty;
            builder.InitialCatalog = connectionType.GetValueOrDefault() == ConnectionTypeEnum.DocumentArchive ? DatabaseNameForDocumentArchive : DatabaseName;

            builder.DataSource = DataSource;
            // The port is appended back as ",port", reversing the split done in the constructor.
            if (!string.IsNullOrEmpty(Port))
            {
                builder.DataSource += "," + Port;
            }

            builder.IntegratedSecurity = IntegratedSecurity;
            builder.MultipleActiveResultSets = true;
            builder.ApplicationName = "EntityFramework";

            // Missing credentials are filled with the fixed BrineRio values; values already set
            // are kept.
            if (BrineRioAuthentication)
            {
                if (string.IsNullOrEmpty(Password))
                {
                    builder.Password = "<database-password>";
                }
                if (string.IsNullOrEmpty(Login))
                {
                    builder.UserID = "BrineRio";
                }
            }

            // Only for "(localdb)\" data sources, outside service execution and not for master.
            // This branch may move files on disk and overwrites DatabaseFile on every call.
            if (DataSource.ToLower().Contains("(localdb)\\") && !isServiceExectuing && DatabaseName != "master")
            {
                string databaseFile, logFile;
                if (getDbFilesDirectoriesCanThrowException)
                {
                    DataBaseSettings.GetDBFilesDirectories(builder.ConnectionString, out databaseFile, out logFile);
                }
                else
                {
                    // With exceptions suppressed, a lookup failure leaves DatabaseFile empty and
                    // falls through to the search for an .mdf file named after the catalog.
                    try
                    {
                        DataBaseSettings.GetDBFilesDirectories(builder.ConnectionString, out databaseFile, out logFile);
                    }
                    catch
                    {
                        databaseFile = null;
                        logFile = string.Empty;
                    }
                }
                DatabaseFile = databaseFile ?? "";

                if (!string.IsNullOrWhiteSpace(DatabaseFile))
                {
                    if (File.Exists(DatabaseFile))
                    {
                        var fileName = Path.GetFileName(DatabaseFile);
                        var filePath = FileSettings.ApplicationDocuments.DatabasesDirectoryPath + @"\" + fileName;

                        // Files not yet in the databases directory are moved there; the connection
                        // string then gets no AttachDBFilename for this call.
                        if (!File.Exists(filePath))
                        {
                            DataBaseSettings.MoveLocalDBFiles(builder.ConnectionString, databaseFile, logFile);
                        }
                        else
                        {
                            builder.AttachDBFilename = DatabaseFile;
                        }
                    }
                }
                else
                {
                    // No file reported: look for "<catalog>.mdf" first in the databases directory,
                    // then in the user main directory.
                    var oldDbFile = FileSettings.ApplicationDocuments.DatabasesDirectoryPath + @"\" + builder.InitialCatalog + ".mdf";
                    var oldDbFileOnRoot = FileSettings.ApplicationDocuments.UserMainDirectoryPath + @"\" + builder.InitialCatalog + ".mdf";
                    if (File.Exists(oldDbFile))
                    {
                        DatabaseFile = oldDbFile;
                        builder.AttachDBFilename = DatabaseFile;
                    }
                    else if (File.Exists(oldDbFileOnRoot))
                    {
                        // Files found in the user main directory are moved into the databases
                        // directory and attached from there; the log file moves only if it exists.
                        var oldDbLogFileOnRoot = FileSettings.ApplicationDocuments.UserMainDirectoryPath + @"\" + builder.InitialCatalog + "_log.ldf";
                        if (File.Exists(oldDbLogFileOnRoot))
                        {
                            File.Move(oldDbLogFileOnRoot, FileSettings.ApplicationDocuments.DatabasesDirectoryPath + @"\" + builder.InitialCatalog + "_log.ldf");
                        }
                        File.Move(oldDbFileOnRoot, FileSettings.ApplicationDocuments.DatabasesDirectoryPath + @"\" + builder.InitialCatalog + ".mdf");
                        DatabaseFile = oldDbFile;
                        builder.AttachDBFilename = DatabaseFile;
                    }
                    else
                    {
                        DatabaseFile = "";
                        builder.AttachDBFilename = DatabaseFile;
                    }
                }
            }

            return builder.ConnectionString;
        }
    }

    #region Properties

    /// <summary>
    /// Gets or sets the identifier of this connection setting.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the name of this connection setting.
    /// </summary>
    public string Name
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the database name.
    /// </summary>
    public string DatabaseName { get; set; }

    /// <summary>
    /// Gets or sets the database name for document archive.
    /// </summary>
    public string DatabaseNameForDocumentArchive { get; set; }

    /// <summary>
    /// Gets or sets the data source.
    /// </summary>
    public string DataSource { get; set; }

    /// <summary>
    /// Gets or sets the database file.
    /// </summary>
    public string DatabaseFile { get; set; }

    /// <summary>
    /// Gets or sets the port.
    /// </summary>
    public string Port { get; set; }

    /// <summary>
    /// Gets or sets the database login.
    /// </summary>
    public string Login { get; set; }

    /// <summary>
    /// Gets or sets the database password.
    /// </summary>
    public string Password { get; set; }

    /// <summary>
    /// Gets or sets if this connection setting is the default one.
    /// </summary>
    public bool IsDefault { get; set; }

    /// <summary>
    /// Gets or sets if this connection setting is for Branemex.
    /// </summary>
    public bool IsForBranemex { get; set; }

    /// <summary>
    /// Gets or sets if this connection setting uses the integrated login.
    /// </summary>
    public bool IntegratedSecurity { get; set; }

    /// <summary>
    /// Gets or sets if this connection setting uses the BrineRio authentication.
    /// </summary>
    public bool BrineRioAuthentication { get; set; }

    /// <summary>
    /// Gets or sets the sort order number.
    /// </summary>
    public int? SortOrderNumber { get; set; }

    /// <summary>
    /// Gets or sets if this connection setting is the last one.
    /// </summary>
    public bool IsLast { get; set; }

    /// <summary>
    /// Gets or sets if this connection setting is the first one.
    /// </summary>
    public bool IsFirst { get; set; }

    /// <summary>
    /// Gets or sets the color in the database
    /// </summary>
    public string WindowTitleBarColor { get; set; }

    /// <summary>
    /// Gets if a database fallback is set.
    /// </summary>
    public bool Fallback => !string.IsNullOrEmpty(DatabaseForFallback);

    /// <summary>
    /// Gets or sets database to fallback.
    /// </summary>
    public string DatabaseForFallback { get; set; }

    /// <summary>
    /// Gets or sets the last successfull login date.
    /// </summary>
    public DateTime LastSuccesfullLoginDate { get; set; }


    /// <summary>
    /// Gets or sets if this connection setting is from the app config file.
    /// </summary>
    public bool FromAppConfigFile { get; set; }
    #endregion
}
