/*
 * Represents a unit of work run through one parameterless, void Invoke call.
 */
namespace Windows.Interop
{
    internal interface IJob
    {
        void Invoke();
    }
}
