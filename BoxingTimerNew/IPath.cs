/*
 * Contract exposing one read-only path string as a property.
 */
namespace BoxingTimerNew
{
    public interface IPath
    {
        string GetCommonPath { get; }
    }
}
