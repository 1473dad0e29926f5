/*
 * Deletes NLog file-target logs whose file name carries a date one month old or older. For each
 * file target it first takes the text before and after the ${shortdate} placeholder in the file
 * name layout. It then scans the directories those targets render to and parses the text between a
 * matching prefix and suffix as a date. Any exception ends the run and is logged through a new
 * NLogLogger.
 */
using Common.Logging;
using NLog;
using NLog.Targets;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Common
{
    public static class LogCleaner
    {
        public static void Run()
        {
            try
            {
                var indexes = new List<string[]>();
                var loggers = LogManager.Configuration.ConfiguredNamedTargets;
                foreach (Target target in loggers)
                {
                    var fileTarget = target as FileTarget;
                    if (fileTarget != null)
                    {
                        var fileName = Path.GetFileNameWithoutExtension(fileTarget.FileName.ToString());
                        var extension = Path.GetExtension((target as FileTarget).FileName.Render(new LogEventInfo { TimeStamp = DateTime.Now }));
                        // A layout ending in app-${shortdate}.log splits into the prefix app- and
                        // the suffix .log; a layout without the placeholder gives one part and is
                        // skipped later.
                        indexes.Add((fileName + extension).Split(new string[] { "${shortdate}" }, StringSplitOptions.None));
                    }

                }
                // Files already matched by a pattern, so a directory shared by several targets
                // does not evaluate them twice.
                var filesToEvaluate = new List<string>();
                foreach (Target target in loggers)
                {
                    var fileTarget = target as FileTarget;
                    if (fileTarget == null)
                    {
                        continue;
                    }
                    // Rendering with the current time turns the layout into a concrete path whose
                    // directory can be listed.
                    var logEventInfoForRenderring = new LogEventInfo { TimeStamp = DateTime.Now };
                    var path = Path.GetDirectoryName(fileTarget.FileName.Render(logEventInfoForRenderring));
                    if (path == null || !Directory.Exists(path))
                    {
                        continue;
                    }
                    var files = Directory.GetFiles(path);
                    foreach (var file in files)
                    {
                        if (filesToEvaluate.Contains(file))
                        {
                            continue;
                        }
                        var fileName = Path.GetFileName(file);
                        foreach (var index in indexes)
                        {
                            if (index.Count() != 2)
                            {
                                continue;
                            }
                            var indexOfFirst = fileName.IndexOf(index[0]);
                            var indexOfLast = fileName.IndexOf(index[1]);
                            if (indexOfFirst < 0 || indexOfLast < 0)
                            {
                                continue;
                            }
                            filesToEvaluate.Add(file);
                            // When the prefix starts the name, as with app-, a 10-character date
                            // and .log, the suffix is found at index 14, giving a length of 14 - 4
                            // = 10, which is exactly the date text.
                            var dateOfLog = fileName.Substring(indexOfFirst + index[0].Length, indexOfLast - index[0].Length);
                            if (DateTime.TryParse(dateOfLog, out var parsedDate))
                            {
                                // Deletes logs dated on or before this local time one calendar
                                // month ago; after a successful parse no other pattern is tried
                                // for this file.
                                if (parsedDate <= DateTime.Now.AddMonths(-1))
                                {
                                    File.Delete(file);
                                }

                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var logger = new NLogLogger();
                logger.Error(ex);
            }
        }
    }
}
