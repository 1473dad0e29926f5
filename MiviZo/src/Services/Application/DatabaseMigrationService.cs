/*
 * Prepares the databases at startup. RunDatabaseMigrations resolves the database configuration and
 * app configuration from a short-lived DI scope, then runs three steps in a fixed order. First it
 * migrates the data entities database, and sets the SQL Server recovery model if that run created
 * the database. Next it resets the administrator password from configuration. Last it migrates the
 * log database. Each step opens and disposes its own context, and the only shared state is the two
 * injected services.
 */
using System;
using System.Linq;
using DomainModel;
using DomainModel.Common;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Common.Security;
using Common;

namespace MiviZo.Services.Application
{
    public class DatabaseMigrationService
    {
        /// <summary>
        /// Each step passes this to the context constructor, so all three contexts connect through
        /// the same configuration service.
        /// </summary>
        private IDbContextConfigurationService dbConfig;
        private IConfiguration configuration;

        public DatabaseMigrationService(IDbContextConfigurationService dbConfig, IConfiguration configuration)
        {
            this.dbConfig = dbConfig;
            this.configuration = configuration;
        }

        /// <summary>
        /// The scope lets scoped services be resolved outside a request, and disposing it releases
        /// them once the migrations finish.
        /// </summary>
        public static void RunDatabaseMigrations(IWebHost webHost)
        {
            using (var scope = webHost.Services.CreateScope())
            {
                var services = scope.ServiceProvider;

                var dbConfigService = services.GetRequiredService<IDbContextConfigurationService>();
                var configurationService = services.GetRequiredService<IConfiguration>();

                var dbMigration = new DatabaseMigrationService(dbConfigService, configurationService);

                dbMigration.InitializeDatabases();
            }
        }

        /// <summary>
        /// The data entities migration runs first, so the security tables that the password step
        /// queries exist before that step reads them.
        /// </summary>
        private void InitializeDatabases()
        {
            RunDataEntitiesMigration();
            SetPasswordForAdministratorUser();
            RunLogDatabaseMigrations();
        }

        private void RunDataEntitiesMigration()
        {
            using (var context = new DataEntitiesContext(this.dbConfig))
            {
                // Saved so the timeout raised for the migration can be put back afterwards.
                int? oldCommandTimeout = context.Database.GetCommandTimeout();

                // The setting is in minutes and SetCommandTimeout takes seconds; for example, a
                // setting of 5 gives 300 seconds.
                int timeout = configuration.GetValue<int>("DatabaseMigrationCommandTimeoutInMinutes", 0);

                context.Database.SetCommandTimeout(60 * timeout);

                // Captured before Migrate runs, because Migrate creates a missing database;
                // afterwards this value is the only sign of whether the database was just created.
                var databaseAlreadyExists = context.Database.CanConnect();
                if (databaseAlreadyExists)
                {
                    // We want to call Migrate on the last DB migration that's already been applied
                    var appliedMigrations = context.Database.GetAppliedMigrations();
                    var allMigrations = context.Database.GetMigrations().ToList();

                    // Except keeps the order of allMigrations, so despite its name this list holds
                    // the pending migrations, oldest first.
                    var lastMigrationApplied = allMigrations.Except(appliedMigrations).ToList();
                    if (lastMigrationApplied.Count > 0)
                    {
                        var startingRevision = lastMigrationApplied.FirstOrDefault();
                        // One position before the first pending migration. For all [A, B, C] with
                        // applied [A], pending is [B, C], B is at index 1, and the target is index
                        // 0, A.
                        var revIdx = allMigrations.ToList().IndexOf(startingRevision) - 1;
                        // When the first pending migration is the first migration overall, the
                        // index is -1, ElementAtOrDefault returns null, and the targeted migrate
                        // is skipped.
                        string lastAppliedMigration = allMigrations.ElementAtOrDefault(revIdx);
                        if (lastAppliedMigration != null)
                        {
                            // Populate all of the changes needed for the latest migration !!!
                            context.GetService<IMigrator>().Migrate(lastAppliedMigration);
                        }
                    }
                }

                try
                {
                    // Applies every migration still pending, or creates and fully migrates the
                    // database when it did not exist.
                    context.Database.Migrate();
                }
                catch (Exception ex)
                {
                    // Breaks into an attached debugger before the exception is wrapped, so the
                    // original failure can be inspected in place.
                    if (System.Diagnostics.Debugger.IsAttached)
                        System.Diagnostics.Debugger.Break();
                    throw new InvalidOperationException("Database migration failed: " + ex.Message, ex);
                }

                context.Database.SetCommandTimeout(oldCommandTimeout);

                // Runs only after the first creation, so an existing database keeps the recovery
                // model it already has.
                if (!databaseAlreadyExists) // We just created this database
                {
                    SetSqlServerRecoveryModel(context);
                }
            }
        }

        private void RunLogDatabaseMigrations()
        {
            using (var context = new DomainModel.LogEntitiesContext(this.dbConfig))
            {
                context.Database.Migrate();
            }
        }

        private void SetSqlServerRecoveryModel(DataEntitiesContext context)
        {
            // When the setting is absent it reads as false and nothing is changed.
            var recovSimple = configuration.GetValue<bool>("Logging:IsDbRecoveryModelSimple", false);
            if (recovSimple == false)
                return;

            // Only SQL Server has a case, so other providers pass through without any change.
            switch (context.DatabaseProvider)
            {
                case DatabaseProvider.SqlServer:
                    // Change the recovery mode from full to simple on DB create
                    // Doing this will reduce the size of the LDF transaction log file
                    string script =
                        // Store the current DB name in the variable
                            "DECLARE @DBName nvarchar(50), @SQLString nvarchar(200)\r\n" +
                            "SET @DBName = db_name();\r\n" +
                            "SET @SQLString = 'ALTER DATABASE [' + @DBName + '] SET RECOVERY SIMPLE'\r\n" +
                            "EXEC( @SQLString )";
                    // ALTER DATABASE needs the database name written into the statement, so the
                    // script reads db_name() and runs the statement as dynamic SQL against
                    // whichever database the context is connected to.
                    context.Database.ExecuteSqlRaw(script);
                    break;
            }
        }


        private void SetPasswordForAdministratorUser()
        {
            using (var context = new SecurityEntitiesContext(this.dbConfig, null))
            {
                // MustChangePassword is not cleared here, so matching users are matched again on
                // every startup and their hash and salt are replaced each time.
                var usersWith_AD_Initial = context.User.AsQueryable().Where(o => o.Initials == "AD" && o.MustChangePassword).ToList();
                foreach (var userAD in usersWith_AD_Initial)
                {
                    string encryptedPasswordAD = this.configuration.GetValue<string>("PasswordForAdministratorUser");
                    // If the setting is missing or blank, the user is left untouched, and
                    // SaveChanges then has nothing of theirs to write.
                    if (!string.IsNullOrWhiteSpace(encryptedPasswordAD))
                    {
                        string passwordAD = EncryptionSettingsHelper.Decrypt(encryptedPasswordAD, null);
                        // A new hash and salt come from the decrypted plain text, and only those
                        // two values are stored on the user.
                        PasswordData newPasswordDataAD = SecurityHelper.CreateUserHashAndSalt(passwordAD);
                        userAD.Password = newPasswordDataAD.PasswordHash;
                        userAD.Salt = newPasswordDataAD.PasswordSalt;
                        context.User.Update(userAD);
                    }
                }
                context.SaveChanges();
            }
        }
    }
}
