/*
 * Declares a parameterless, void-returning delegate type for events that carry no data.
 */
namespace AMAnalytics
{
    public delegate void EmptyEventHandler();
}
