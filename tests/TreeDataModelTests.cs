/*
 * Exercises capture, TcxID indexing, format switching, capture-mode detection, the depth limit and
 * a save/load round trip. Each test uses a WPF window holding three buttons named OK: two without
 * automation ids and one with automation id cancel.
 */
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using GoldenEye.Common;
using GoldenEye.Model;
using Xunit;

public class TreeDataModelTests
{
    private readonly TreeDataModel tree = new TreeDataModel();
    /// <summary>
    /// The desktop root is static, so each test instance adds another window to it; FromPoint picks
    /// the last matching child, which is this instance's window.
    /// </summary>
    private readonly AutomationElement window = AutomationElement.RootElement.Add(new AutomationElement
    {
        ControlType = ControlType.Window, FrameworkId = "WPF", BoundingRectangle = new Rect(0, 0, 90, 90)
    });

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
        // Four nodes: the window plus its three buttons.
        Assert.Equal("Managed capture 4", status);
        Assert.Equal(new[] { "Button_OK_1", "Button_OK_2", "Button_cancel" }, tree.TreeNodes[0].Children.Select(node => node.TcxID));
        tree.IsSmartNamingAndIndexingEnabled = false;
        // In legacy format with indexing off, both OK buttons without automation ids get TcxID OK,
        // so two nodes are flagged as duplicates.
        tree.SwitchIDFormat();
        Assert.Equal("OK", tree.TreeNodes[0].Children[0].TcxID);
        Assert.Equal(2, tree.DuplicateNodeCount);
    }

    [Fact]
    public void CaptureModeFollowsThePointAndDepthIsLimited()
    {
        Assert.Equal(CaptureMode.Managed, tree.CheckUICaptureMode(new Point(9, 9)));
        Assert.Equal(CaptureMode.Unmanaged, tree.CheckUICaptureMode(new Point(99, 99)));
        // A limit of 0 flags the root, which has children, and walks none of them.
        tree.MaxDepthForSearchingUITree = 0;
        tree.ManagedCaptureFromUI(window);
        Assert.True(tree.ShowDepthNotification);
        Assert.Equal(1, tree.TotalNodeCount);
    }

    [Fact]
    public void SavesCheckedNodesAndResolvesLoadedOnesOnCapture()
    {
        var failed = false;
        tree.SaveFailedEvent += message => failed = true;
        tree.ManagedCaptureFromUI(window);
        tree.TreeNodes[0].Children[2].Checked = true;
        // Only the cancel button is checked, so exactly one Node is written.
        Assert.Equal(1, tree.SaveGoldenEyeXml("nodes.xml"));
        tree.Clear();
        tree.LoadGoldenEyeXml("nodes.xml");
        Assert.Equal(1, tree.UnResolvedSymbolsCount);
        tree.ManagedCaptureFromUI(window);
        Assert.Equal(0, tree.UnResolvedSymbolsCount);
        Assert.Equal("Button_cancel", tree.MapPropertyResolvedTcxId.Single().Value);
        // A directory path makes the write throw, and the failure is reported through the event
        // rather than raised.
        Assert.Equal(0, tree.SaveGoldenEyeXml("/"));
        Assert.True(failed);
    }
}
