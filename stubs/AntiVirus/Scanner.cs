// Stand-in for the AntiVirus scanner package, which no registry here serves: only the members the
// project calls. It scans with ClamAV's command line scanner (clamscan, Debian package clamav)
// instead of the Windows Defender command line.
using System.Diagnostics;

namespace AntiVirus;

/// <summary>
/// The outcome of one scan.
/// </summary>
public enum ScanResult
{
    VirusNotFound,
    VirusFound,
    FileNotFound,
    Error,
}

public class Scanner
{
    /// <summary>
    /// Scans one file and removes it when it is infected. clamscan answers 0 for clean, 1 for
    /// infected; anything else, or no clamscan on the machine, is an error.
    /// </summary>
    public ScanResult ScanAndClean(string filePath)
    {
        if (!File.Exists(filePath))
            return ScanResult.FileNotFound;

        try
        {
            var startInfo = new ProcessStartInfo("clamscan")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            startInfo.ArgumentList.Add("--no-summary");
            startInfo.ArgumentList.Add("--remove=yes");
            startInfo.ArgumentList.Add(filePath);

            using var process = Process.Start(startInfo);
            process.StandardOutput.ReadToEnd();
            process.StandardError.ReadToEnd();
            process.WaitForExit();

            return process.ExitCode switch
            {
                0 => ScanResult.VirusNotFound,
                1 => ScanResult.VirusFound,
                _ => ScanResult.Error,
            };
        }
        catch (System.ComponentModel.Win32Exception)
        {
            return ScanResult.Error;
        }
    }
}
