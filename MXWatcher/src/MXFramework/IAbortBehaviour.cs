/*
 * Contract with one parameterless method, OnAbort, that returns nothing.
 */
namespace MXFramework
{
    public interface IAbortBehaviour
    {
        void OnAbort();
    }
}
