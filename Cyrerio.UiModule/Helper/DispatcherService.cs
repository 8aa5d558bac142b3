using Cyrerio.Define.Helper;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Cyrerio.UiModule.Helper
{
    /// <summary>
    /// Runs work on the application's dispatcher, the UI thread that owns the views.
    /// </summary>
    public class DispatcherService : IDispatherService
    {
        public Task<T> RunAsync<T>(Func<T> function)
        {
            return Application.Current.Dispatcher.InvokeAsync(function).Task;
        }
    }
}
