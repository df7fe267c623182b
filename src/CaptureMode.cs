namespace GoldenEye.Common
{
    /// <summary>
    /// The UI to capture: managed is WPF .NET UI, unmanaged is WINAPI UI.
    /// </summary>
    public enum CaptureMode
    {
        Managed,
        Unmanaged
    }
}
