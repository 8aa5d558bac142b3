/*
 * Tests BootStrapper's startup and exit steps and LogManager's file output. Both start by deleting
 * the shared log folder, so each proves that the folder gets made rather than finding one left
 * from an earlier run.
 */
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Define.Helper;
using Cyrerio.UiModule.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Cyrerio.Tests
{
    /// <summary>
    /// What App does around its window: BootStrapper on start and exit, and LogManager. Both
    /// tests use the log folder, so they stay in one class and never run at once.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// The same Singleton instance that LogManager reads, so the tests check the path the code
        /// writes to.
        /// </summary>
        private static string LogDirectory => Singleton<AppSettings>.Instance.LogDirectory;

        private static void DeleteLogDirectory()
        {
            if (Directory.Exists(LogDirectory))
            {
                Directory.Delete(LogDirectory, true);
            }
        }

        [Fact]
        public void BootStrapper_MakesFoldersRegistersServicesAndClearsThemOnExit()
        {
            DeleteLogDirectory();
            var bootStrapper = new BootStrapper();

            bootStrapper.CheckDefaultDirectory();
            bootStrapper.RegisterManagers();

            Assert.True(Directory.Exists(LogDirectory));
            Assert.IsType<DispatcherService>(IoCProvider.GetSingleton<IDispatherService>());
            Assert.IsType<ImageHelper>(IoCProvider.GetSingleton<IImageHelper>());
            Assert.IsType<FontHelper>(IoCProvider.GetSingleton<IFontHelper>());

            bootStrapper.UnregisterManagers();

            // GetSingleton indexes the dictionary directly, so a cleared registration throws
            // KeyNotFoundException instead of returning null.
            Assert.Throws<KeyNotFoundException>(() => IoCProvider.GetSingleton<IDispatherService>());
        }

        [Fact]
        public void LogManager_AppendsToTodaysFile_EvenBeforeTheFolderIsMade()
        {
            // With the folder gone, today's file starts empty and lines[0] is this test's first
            // entry.
            DeleteLogDirectory();
            var logManager = Singleton<LogManager>.Instance;

            logManager.Trace("Start Application");
            logManager.Fatal("Unhandled Exception", new InvalidOperationException("outer", new ArgumentException("inner")));
            logManager.WriteLine();

            // Each entry is "timestamp [LEVEL] message", so a line ends with the tag and message.
            // Fatal puts the exception's text on the next line, with the inner exception after "
            // ---> ". WriteLine's lone newline leaves an empty last line.
            var lines = File.ReadAllLines(Path.Combine(LogDirectory, $"{DateTime.Now:yyyyMMdd}.log"));
            Assert.EndsWith("[TRACE] Start Application", lines[0]);
            Assert.EndsWith("[FATAL] Unhandled Exception", lines[1]);
            Assert.StartsWith("System.InvalidOperationException: outer ---> System.ArgumentException: inner", lines[2]);
            Assert.Equal(string.Empty, lines[lines.Length - 1]);
        }
    }
}
