/*
 * Builds file system paths relative to the directory of the assembly holding this code, for icon
 * files and for the security file named in Consts.Security.
 */
using System.Diagnostics;
using System.IO;

namespace Common
{
    public static class PathHelper
    {
        public static string ExecutionPath =>
            Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

        public static string ImageNotImplemented => ExecutionPath + "/ClientApp/src/icons/NotImplemented.png";

        public static string CommandXLogo => ExecutionPath + "/ClientApp/src/icons/CommandXLogo.png";

        public static string Logo => ExecutionPath + "/ClientApp/src/icons/logo.png";


        /// <summary>
        /// Uses the process's main module rather than this assembly, so it can differ from
        /// ExecutionPath, for example when the app runs through the dotnet host executable.
        /// </summary>
        public static string CurrentExecutionDirectory => Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

        public static string SecurityFilePath => Path.Combine(
            ExecutionPath,
            Consts.Security.SecurityDirectoryPath,
            Consts.Security.SecurityFileName
        );
    }
}
