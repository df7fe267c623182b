using System.Windows;

namespace GoldenEye.Model.Interface
{
    /// <summary>
    /// Key Hook interface which contains one event and two functions to start
    /// and stop key hook. So whenever response is received in the event it shows
    /// that the UI press is detected on the mouse down point.
    /// </summary>
    public interface IKeyHookToCaptureUI
    {
        /// <summary>
        /// Interface event function which is resolved wheneven the mouse point is
        /// detected on UI.
        /// </summary>
        event KeyPressReturnsMouseCoordinateDelegate KeyPressReturnsMouseCoordinateEvent;

        /// <summary>
        /// Function to start key hook.
        /// </summary>
        void StartKeyHook();

        /// <summary>
        /// Function to stop key hook.
        /// </summary>
        void StopKeyHook();
    }
}
