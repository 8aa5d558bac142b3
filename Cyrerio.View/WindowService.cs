using Cyrerio.Define;

namespace Cyrerio.View
{
    /// <summary>
    /// Registered by BootStrapper as the program's IWindowService.
    /// </summary>
    public class WindowService : IWindowService
    {
    }
}
