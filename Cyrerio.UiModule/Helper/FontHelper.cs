using Cyrerio.Define.Helper;

namespace Cyrerio.UiModule.Helper
{
    /// <summary>
    /// Registered by BootStrapper as the program's IFontHelper.
    /// </summary>
    public class FontHelper : IFontHelper
    {
    }
}
