namespace Cyrerio.Define
{
    /// <summary>
    /// Windows the program opens, registered by BootStrapper.
    /// </summary>
    public interface IWindowService
    {
    }
}
