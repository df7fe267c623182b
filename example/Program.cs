using System;
using System.Windows.Automation;
using GoldenEye.Model;

/// <summary>
/// Captures a stand-in window and saves its nodes to the file named by the first argument.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        var window = AutomationElement.RootElement.Add(new AutomationElement { Name = "Login", ControlType = ControlType.Window });
        foreach (var name in new[] { "OK", "OK", "Cancel" })
        {
            window.Add(new AutomationElement { Name = name, ControlType = ControlType.Button });
        }
        var tree = new TreeDataModel();
        tree.CaptureStatusMessageEvent += (step, status, time) => Console.WriteLine(step + ": " + status + " nodes");
        tree.ManagedCaptureFromUI(window);
        tree.CheckUncheckAll(true);
        Console.WriteLine("Saved " + tree.SaveGoldenEyeXml(args[0]));
    }
}
