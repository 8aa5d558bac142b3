using System;
using System.Threading.Tasks;

namespace Cyrerio.Define.Helper
{
    /// <summary>
    /// Runs work on the thread that owns the views.
    /// </summary>
    public interface IDispatherService
    {
        Task<T> RunAsync<T>(Func<T> function);
    }
}
