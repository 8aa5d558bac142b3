/*
 * Drives one WPF window for a view model. The constructor reuses an open window whose DataContext
 * equals the model, or else builds one by naming convention and binds the model to it. The window
 * is held only weakly, so every command does nothing once the target is gone, was never found or
 * created, or Close has cleared it.
 */
using System;
using System.Linq;
using System.Windows;

namespace Cyrerio.View.Manager
{
    public class WindowManager
    {
        private WeakReference<Window> _window;

        /// <summary>
        /// Takes the window that carries the view model, or else the window that CreateWindow
        /// makes for it.
        /// </summary>
        public WindowManager(object windowViewModel)
        {
            SetWindow(windowViewModel);

            // _window stays null when no window matched, because SetWindow returns before
            // assigning it.
            if (_window is null)
            {
                _window = new WeakReference<Window>(CreateWindow(windowViewModel));
            }
        }

        public void DragMove()
        {
            if (_window.TryGetTarget(out var window))
            {
                window.DragMove();
            }
        }

        public void SetMinimize()
        {
            if (_window.TryGetTarget(out var window))
            {
                window.WindowState = WindowState.Minimized;
            }
        }

        public void SetNormal()
        {
            if (_window.TryGetTarget(out var window))
            {
                window.WindowState = WindowState.Normal;
            }
        }

        public void SetMaximize()
        {
            if (_window.TryGetTarget(out var window))
            {
                window.WindowState = WindowState.Maximized;
            }
        }

        public void Show()
        {
            if (_window.TryGetTarget(out var window))
            {
                window.Show();
            }
        }

        public void ShowDialog()
        {
            if (_window.TryGetTarget(out var window))
            {
                window.ShowDialog();
            }
        }

        public void Hide()
        {
            if (_window.TryGetTarget(out var window))
            {
                window.Hide();
            }
        }

        public void Close()
        {
            if (_window.TryGetTarget(out var window))
            {
                window.Close();
            }

            // Clearing the target turns every later call on this manager into a no-op.
            _window.SetTarget(null);
        }

        /// <summary>
        /// Uses the view model's Equals, so an override decides the match, and the first matching
        /// window in Application.Current.Windows is taken; with none, only Initialized handlers are
        /// attached.
        /// </summary>
        private void SetWindow(object windowViewModel)
        {
            // Matches the window whose DataContext equals the view model.
            var window = Application.Current.Windows.Cast<Window>().Where(item => item.DataContext != null && item.DataContext.Equals(windowViewModel)).FirstOrDefault();
            if (window is null)
            {
                CheckWindow();
                return;
            }

            _window = new WeakReference<Window>(window);
        }

        private void CheckWindow()
        {
            // Each window not yet initialized gets a handler that detaches itself once Initialized
            // fires.
            var uninitializedWindows = Application.Current.Windows.Cast<Window>().Where(window => !window.IsInitialized);
            foreach (var window in uninitializedWindows)
            {
                window.Initialized += OnInitialized;
            }
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            if (sender is Window window)
            {
                window.Initialized -= OnInitialized;
            }
        }

        private Window CreateWindow(object windowViewModel)
        {
            // Removes every "ViewModel" from the type name and looks it up in App's namespace, so
            // MainViewModel maps to that namespace plus .Main; a missing type or one that is not a
            // Window gives null.
            var windowViewModelTypeName = windowViewModel.GetType().Name.Replace("ViewModel", string.Empty);
            var windowType = Type.GetType($"{typeof(App).Namespace}.{windowViewModelTypeName}");
            var window = windowType == null ? null : Activator.CreateInstance(windowType) as Window;
            if (window != null)
            {
                window.DataContext = windowViewModel;
            }

            return window;
        }
    }
}
