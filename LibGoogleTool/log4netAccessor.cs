/*
 * Configures log4net to write one rolling log file under the user's local application data folder.
 * Initialize must run before any logger writes, and it logs a start line with the product name and
 * version.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace LibGoogleTool
{
    /// <summary>
    /// Sets up log4net with one log file in the user's data folder.
    /// </summary>
    public class log4netAccessor
    {
        public static string LogFileName
        {
            get
            {
                // For a product named Tool, this gives LocalApplicationData\Tool\Tool.log.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Application.ProductName, Application.ProductName + ".log");
            }
        }

        public void Initialize()
        {
            var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            // The log4net layout and appender take effect only after ActivateOptions, so it is
            // called on each once its properties are set.
            layout.ActivateOptions();
            // Rolls over at 1MB and keeps three backups, so at most four files exist. MinimalLock
            // holds the file only while writing, so other processes can read it in between.
            var appender = new RollingFileAppender
            {
                File = LogFileName,
                AppendToFile = true,
                Layout = layout,
                MaximumFileSize = "1MB",
                MaxSizeRollBackups = 3,
                LockingModel = new FileAppender.MinimalLock(),
            };
            appender.ActivateOptions();
            // Configures the repository tied to the entry assembly, so loggers created from the
            // host program write to this file.
            BasicConfigurator.Configure(LogManager.GetRepository(Assembly.GetEntryAssembly()), appender);
            LogManager.GetLogger(typeof(log4netAccessor)).Info(string.Format("Start {0} {1}", Application.ProductName, Application.ProductVersion));
        }
    }
}
