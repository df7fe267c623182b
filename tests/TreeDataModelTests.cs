using System.Linq;
using System.Windows;
using System.Windows.Automation;
using GoldenEye.Common;
using GoldenEye.Model;
using Xunit;

public class TreeDataModelTests
{
    private readonly AutomationElement window = AutomationElement.RootElement.Add(new AutomationElement
    {
        Name = "Main", ControlType = ControlType.Window, FrameworkId = "WPF", BoundingRectangle = new Rect(0, 0, 300, 200)
    });
    private readonly TreeDataModel tree = new TreeDataModel();

    public TreeDataModelTests()
    {
        foreach (var automationId in new[] { "", "", "cancel" })
        {
            window.Add(new AutomationElement { Name = "OK", AutomationId = automationId, ControlType = ControlType.Button });
        }
    }

    [Fact]
    public void CaptureIndexesAlikeNodesAndSwitchesFormat()
    {
        var status = "";
        tree.CaptureStatusMessageEvent += (step, count, time) => status = step + " " + count;
        tree.ManagedCaptureFromUI(window);
        Assert.Equal("Managed capture 4", status);
        Assert.Equal(new[] { "Button_OK_1", "Button_OK_2", "Button_cancel" }, tree.TreeNodes[0].Children.Select(node => node.TcxID));
        tree.IsSmartNamingAndIndexingEnabled = false;
        tree.SwitchIDFormat();
        Assert.Equal("OK", tree.TreeNodes[0].Children[0].TcxID);
        Assert.Equal(2, tree.DuplicateNodeCount);
    }

    [Fact]
    public void CaptureModeFollowsThePointAndDepthIsLimited()
    {
        Assert.Equal(CaptureMode.Managed, tree.CheckUICaptureMode(new Point(20, 15)));
        Assert.Equal(CaptureMode.Unmanaged, tree.CheckUICaptureMode(new Point(900, 900)));
        tree.MaxDepthForSearchingUITree = 0;
        tree.ManagedCaptureFromUI(window);
        Assert.True(tree.ShowDepthNotification);
        Assert.Equal(1, tree.TotalNodeCount);
    }
}
