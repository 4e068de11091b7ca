/*
 * Contract with one parameterless method, HandleConnectionLoss, which IMXUnitUI.CreateTabPages
 * receives as an argument.
 */
namespace MXFramework
{
    public interface IConnectionLossHandler
    {
        void HandleConnectionLoss();
    }
}
