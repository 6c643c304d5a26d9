/*
 * Two delegate types for thread entry points, one taking a single object argument and one taking
 * none.
 */
namespace LegacySystem
{
    public delegate void ParameterizedThreadStart(object target);

    public delegate void ThreadStart();
}
