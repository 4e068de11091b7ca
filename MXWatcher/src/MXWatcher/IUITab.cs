/*
 * Contract for a tab that GotSelected notifies and that reports its MX1_2_FormType.
 */
using MXFramework;

namespace MXWatcher
{
    public interface IUITab
    {
        void GotSelected();
        MX1_2_FormType GetFormType();
    }
}
