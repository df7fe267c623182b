using interop.UIAutomationCore;
using System.Windows;
using System.Windows.Automation;

namespace GoldenEye.Model.Interface
{
    /// <summary>
    /// Declaration of interface functions which could be used to get the capture tool UI root elements
    /// to either Generate tree managed or unmanaged application.
    /// On the logic of solution application UI whether it is WINAPI or WPF .NET capture control is performed
    /// on the UI mouse point button pressed.
    /// </summary>
    public interface ICaptureWindow
    {
        /// <summary>
        /// Function definition to get unmanaged root element associated with solution application.
        /// </summary>
        /// <param name="point">Mouse coordinates point.</param>
        /// <returns>Returns the unmanaged root element object.</returns>
        IUIAutomationElement GetUnmanagedRootElementFromPoint(Point point);

        /// <summary>
        /// Function definition to get managed root element associated with solution application.
        /// </summary>
        /// <param name="point">Mouse coordinates point.</param>
        /// <returns>Returns the managed root element object, so AutomationElement object is returned.</returns>
        AutomationElement GetManagedRootElementFromPoint(Point point);
    }
}
