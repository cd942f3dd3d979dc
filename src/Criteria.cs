/*
 * Enum with two values, Indian as 0 and Foreign as 1.
 */
namespace RenneLor
{
    public enum Criteria
    {
        Indian = 0,
        Foreign = 1,
    }
}
