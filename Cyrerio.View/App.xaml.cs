/*
 * Runs the WPF application as a single instance with logging. The constructor probes a named
 * system mutex through IsRunning, shows a message and requests shutdown when another instance is
 * found, and attaches a dispatcher handler that logs unhandled exceptions. OnStartup then creates
 * the BootStrapper, which prepares directories and registers managers before the start is logged.
 * OnExit unregisters them, logs the exit and detaches the handler.
 */
using Cyrerio.Common;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Cyrerio.View
{
    public partial class App : Application
    {
        private System.Threading.Mutex _mutex = null;
        private BootStrapper _bootStrapper = null;

        public App()
        {
            // Reading IsRunning opens the named mutex and replaces _mutex each time, so it is read
            // only once here.
            if (IsRunning)
            {
                MessageBox.Show("애플리케이션이 이미 실행 중입니다");
                Current.Shutdown();
            }

            Dispatcher.UnhandledException += OnUnhandledException;
        }

        /// <summary>
        /// Logs the exception, then each nested inner one down to the innermost. The event is not
        /// marked handled here.
        /// </summary>
        private void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            for (var innerException = e.Exception; innerException != null; innerException = innerException.InnerException)
            {
                Singleton<LogManager>.Instance.Fatal("Unhandled Exception", innerException);
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            _bootStrapper = new BootStrapper();
            _bootStrapper.CheckDefaultDirectory();
            _bootStrapper.RegisterManagers();

            Singleton<LogManager>.Instance.Trace("Start Application");

            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Relies on OnStartup having created _bootStrapper.
            _bootStrapper.UnregisterManagers();
            _bootStrapper = null;

            Singleton<LogManager>.Instance.Trace("Exit Application");
            Singleton<LogManager>.Instance.WriteLine();

            Dispatcher.UnhandledException -= OnUnhandledException;
            base.OnExit(e);
        }

        public bool IsRunning
        {
            get
            {
                try
                {
                    // createdNew is true only when no handle to a mutex with this name exists yet.
                    // The mutex is released at once, but the handle kept in _mutex keeps the name
                    // in existence for a later launch to find.
                    _mutex = new System.Threading.Mutex(true, "cyrerio Label", out var createdNew);
                    _mutex.ReleaseMutex();

                    return !createdNew;
                }
                catch (Exception ex)
                {
                    // Any exception while creating or releasing the mutex is logged and counted as
                    // already running, so the constructor then shuts the application down.
                    Singleton<LogManager>.Instance.Fatal("Exception for Creating Mutex", ex);
                }

                return true;
            }
        }
    }
}
