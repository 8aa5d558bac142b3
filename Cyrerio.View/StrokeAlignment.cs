/*
 * Three stroke alignment choices: inner, center and outer.
 */
namespace Cyrerio.View
{
    public enum StrokeAlignment
    {
        Inner,
        Center,
        Outer
    }
}
