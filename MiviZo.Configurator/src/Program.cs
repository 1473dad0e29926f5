/*
 * Starts the WinForms configurator. It builds a dependency-injection container from the
 * appsettings JSON file, sets up NLog, parses the command-line arguments and opens the main form.
 * Services are created per request, except the configuration, which is one shared instance.
 * Exceptions raised on the UI thread are logged with an error id and shown in a message box.
 */
using MiviZo.Configurator.Dto;
using CommandLine;
using Common.Logging;
using MiviZo.Configurator.Interfaces;
using MiviZo.Configurator.Properties;
using MiviZo.Configurator.Services;
using MiviZo.Configurator.Services.ConfigFileHandlers;
using MiviZo.SettingsProcessor.Abstracts;
using MiviZo.SettingsProcessor.Interfaces;
using MiviZo.SettingsProcessor.Services;
using MiviZo.SettingsProcessor.Services.ConfigFilesProcessors;
using MiviZo.SettingsProcessor.Services.ConfigProcessors;
using MiviZo.SettingsProcessor.Services.Executors;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using NLog.Extensions.Logging;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace MiviZo.Configurator;

internal static class Program
{
    private static string appSettingsFileName = "CommandX.Configurator.appsettings.json";
    private static string nLogFileName = "CommandX.Configurator.NLog.config";
    /// <summary>
    /// Set once in Main from the container and read by the thread-exception handler.
    /// </summary>
    private static ILogger logger;

    [STAThread]
    static void Main(string[] args)
    {
        // Built outside the try block, so a missing or invalid appsettings or NLog file ends the
        // process unhandled.
        var serviceProvider = CreateServiceProvider();

        logger = serviceProvider.GetService<ILogger>();

        try
        {
            var arguments = Parser.Default.ParseArguments<CommandXConfiguratorArgumentsDto>(args);
            // Run is called only when parsing succeeds. On bad arguments the default parser prints
            // help and errors, and no form opens.
            arguments.WithParsed(x => { Run(x, serviceProvider); });
        }
        catch (Exception e)
        {
            // With no logger the exception is rethrown, so it is not lost silently.
            if (logger is null)
                throw;

            logger?.Error(e, e.Message);
        }
    }

    private static IServiceProvider CreateServiceProvider()
    {
        var serviceCollection = new ServiceCollection();
        serviceCollection.AddTransient<CommandXConfiguratorForm>();

        serviceCollection.AddTransient<ILogger, NLogLogger>();

        serviceCollection.AddTransient<IConfiguratorService, ConfiguratorService>();

        serviceCollection.AddTransient<IConfigFileHandler, IndexHtmlHandler>();

        serviceCollection.AddTransient<IConfiguratorFileService, ConfiguratorFileService>();

        serviceCollection.AddTransient<ISettingsProcessorFileService, SettingsProcessorFileService>();

        serviceCollection.AddTransient<ISettingsProcessorCommandService, SettingsProcessorCommandService>();

        serviceCollection.AddTransient<ISettingsProcessorService, SettingsProcessorService>();

        serviceCollection.AddTransient<IRunServiceExecutor, RunServiceExecutor>();

        serviceCollection.AddTransient<ConfigProcessorBase, ExecutionModeProcessor>();

        serviceCollection.AddTransient<ConfigFileProcessorBase, ConfigurationJsProcessor>();

        // The file is not marked optional, so building the configuration fails when the file is
        // absent.
        var configuration = new ConfigurationBuilder().AddJsonFile(appSettingsFileName).Build();

        serviceCollection.AddSingleton<IConfiguration>(configuration);

        // Runs before the container is built so that logging is ready before any logger is
        // resolved.
        ConfigureLogger(configuration);

        return serviceCollection.BuildServiceProvider();
    }

    private static void ConfigureLogger(IConfiguration configuration)
    {
        var nLogConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nLogFileName);

        // Must be set before loading the NLog file so that ${configsetting} layouts in it can read
        // values from the appsettings configuration.
        ConfigSettingLayoutRenderer.DefaultConfiguration = configuration;
        NLog.LogManager.LoadConfiguration(nLogConfigFile);
    }

    private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
        // The returned id appears in the message box, so a user's report can be matched to the log
        // entry.
        var errorId = logger.ErrorWithId(e.Exception);
        var message = $"{Resources.UnexpectedError}. ErrorId: {errorId}.";

        MessageBox.Show(message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private static void Run(CommandXConfiguratorArgumentsDto arguments,
        IServiceProvider serviceProvider)
    {
        // System-aware high DPI comes from App.config: net48 has no Application.SetHighDpiMode.
        Application.EnableVisualStyles();
        // These calls must come before any window is created; WinForms rejects the rendering
        // default afterwards.
        Application.SetCompatibleTextRenderingDefault(false);
        // CatchException sends unhandled UI-thread exceptions to the ThreadException handler
        // instead of ending the application.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        Application.ThreadException += Application_ThreadException;

        var updatePackageRunnerForm = serviceProvider.GetRequiredService<CommandXConfiguratorForm>();
        // Passes the command-line flag to the form before it is shown, so the form can use it when
        // it loads.
        updatePackageRunnerForm.DoCommandXSettingsMaintenance = arguments.DoCommandXSettingsMaintenance;

        // Blocks until the form closes, which ends Main.
        Application.Run(updatePackageRunnerForm);
    }
}
