/*
 * Contract exposing an MXUnit through a Unit property that callers can both read and write.
 */
namespace MXFramework
{
    public interface IMXUnitControl
    {
        MXUnit Unit { get; set; }
    }
}
