/*
 * Enum for gradient direction: Vertical is 0 and Horizontal is 1.
 */
namespace RenneLor
{
    public enum GradientOrientation
    {
        Vertical = 0,
        Horizontal = 1,
    }
}
