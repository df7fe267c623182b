/*
 * Builds and maintains a tree of captured UI nodes, gives each node a TcxID, and saves or loads
 * checked nodes as XML. A capture walks UI Automation elements through first-child and
 * next-sibling delegates down to a depth limit and adds the result as a new root. It then
 * reindexes every node's TcxID and matches nodes loaded from XML against the new ids. A loaded
 * node stays in LoadedUnresolvedTreeNodes until a capture yields a node with its TcxID; that node
 * then takes its Checked state and the pair is recorded in MapPropertyResolvedTcxId. Counts and
 * bulk operations run over AllNodes, which flattens all roots with their descendants.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Xml.Linq;
using GoldenEye.Common;
using GoldenEye.Model.Interface;
using interop.UIAutomationCore;

namespace GoldenEye.Model
{
    /// <summary>
    /// The tree model over both UI Automation capture paths.
    /// </summary>
    public class TreeDataModel : ITreeDataModel
    {
        private int macroCount;

        public event TopCatMacroCountChangedDelegate TopCatMacroCountChangedEvent;
        public event TreeDataModelClearedDelegate TreeDataModelClearedEvent;
        public event TreeDataModelNewRootNodeAddDelegate TreeDataModelNewRootNodeAddEvent;
        public event DuplicateTcxIdCountUpdateDelegate DuplicateTcxIdCountUpdateEvent;
        public event CaptureStatusMessageDelegate CaptureStatusMessageEvent;
        public event SaveFailedDelegate SaveFailedEvent;

        /// <summary>
        /// Every assignment raises TopCatMacroCountChangedEvent, even when the value does not
        /// change.
        /// </summary>
        public int MacroCount
        {
            get => macroCount;
            set
            {
                macroCount = value;
                TopCatMacroCountChangedEvent?.Invoke();
            }
        }

        public bool ShowDepthNotification { get; set; }

        /// <summary>
        /// Checked is a nullable bool, so only an explicit true counts; null and false are both
        /// left out.
        /// </summary>
        public int CheckedNodeCount => AllNodes.Count(node => node.Checked == true);

        public int TotalNodeCount => AllNodes.Count();

        public int UnResolvedSymbolsCount => LoadedUnresolvedTreeNodes.Count;

        public int PropertyCount => MapPropertyResolvedTcxId.Count;

        public ObservableCollection<IUINodeDataModel> TreeNodes { get; } = new ObservableCollection<IUINodeDataModel>();

        public ObservableCollection<IUINodeDataModel> LoadedUnresolvedTreeNodes { get; } = new ObservableCollection<IUINodeDataModel>();

        public int DuplicateNodeCount => AllNodes.Count(node => node.HasDuplicateTcxID);

        public bool IsSmartNamingAndIndexingEnabled { get; set; } = true;

        public bool HasAnyNodeSelected => AllNodes.Any(node => node.Checked == true);

        public ObservableCollection<KeyValuePair<string, string>> MapPropertyResolvedTcxId { get; } =
            new ObservableCollection<KeyValuePair<string, string>>();

        public int MaxDepthForSearchingUITree { get; set; } = 10;

        public bool UseLegacyControlIDFormat { get; set; }

        /// <summary>
        /// Preorder, depth-first flattening of every root and its descendants; it is evaluated
        /// lazily and rebuilt on each access, so each count property walks the whole tree again.
        /// </summary>
        private IEnumerable<IUINodeDataModel> AllNodes => TreeNodes.SelectMany(WithDescendants);

        public void ManagedCaptureFromUI(AutomationElement rootElement)
        {
            var walker = TreeWalker.ControlViewWalker;
            // The runtime id array is joined with dots, e.g. {42, 7} becomes "42.7", and that
            // string is the key later recorded in MapPropertyResolvedTcxId.
            Capture(rootElement, walker.GetFirstChild, walker.GetNextSibling, (element, parent) => new UINodeDataModel(this, parent,
                element.Current.ControlType.ProgrammaticName, string.Join(".", element.GetRuntimeId()), element.Current.AutomationId,
                element.Current.Name, element.Current.ClassName, element.Current.BoundingRectangle), "Managed capture");
        }

        public void UnmanagedCaptureFromUI(IUIAutomationElement rootElement, Point mouseCordinates)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            TreeNodes.Clear();
            LoadedUnresolvedTreeNodes.Clear();
            MapPropertyResolvedTcxId.Clear();
            // The event fires once all three collections are empty; MacroCount and the settings
            // flags are kept.
            TreeDataModelClearedEvent?.Invoke();
        }

        public void LoadGoldenEyeXml(string fileName)
        {
            // Only direct Node children of the root element are read, and a missing attribute
            // becomes null through the explicit string cast. Loaded nodes are appended to any
            // earlier unresolved ones and have no parent, runtime id or bounds.
            foreach (var element in XElement.Load(fileName).Elements("Node"))
            {
                string Read(string name) => (string)element.Attribute(name);
                LoadedUnresolvedTreeNodes.Add(new UINodeDataModel(this, null, Read("ControlType"), null, Read("AutomationID"), Read("Name"),
                    Read("ClassName"), Rect.Empty) { TcxID = Read("TcxID"), Checked = true });
            }
            // Resolution runs against whatever is already captured; with an empty tree every
            // loaded node stays unresolved.
            ResolveLoadedNodes();
        }

        public long SaveGoldenEyeXml(string filename)
        {
            try
            {
                // Checked captured nodes come first, then every still-unresolved loaded node
                // whatever its Checked value. XElement skips null content, so an unchecked
                // AutomationID, Name or ClassName is simply omitted. ToList fixes the set, so the
                // returned count equals the number of Node elements written.
                var nodes = AllNodes.Where(node => node.Checked == true).Concat(LoadedUnresolvedTreeNodes).Select(node => new XElement("Node",
                    new XAttribute("TcxID", node.TcxID), new XAttribute("ControlType", node.ControlType),
                    node.AutomationIDChecked ? new XAttribute("AutomationID", node.AutomationID) : null,
                    node.NameChecked ? new XAttribute("Name", node.Name) : null,
                    node.ClassNameChecked ? new XAttribute("ClassName", node.ClassName) : null)).ToList();
                new XElement("TreeNodes", nodes).Save(filename);
                return nodes.Count;
            }
            catch (Exception exception)
            {
                // Any failure, whether building attributes or writing the file (e.g. to a
                // directory path), is reported through SaveFailedEvent, and the method returns 0
                // instead of throwing.
                SaveFailedEvent?.Invoke(exception.Message);
                return 0;
            }
        }

        public void CheckUncheckAll(bool value)
        {
            foreach (var node in AllNodes)
            {
                node.Checked = value;
            }
        }

        public void ReIndexNode()
        {
            // Nodes are grouped across all roots by ReadableId, so capturing the same window twice
            // puts both copies in one group and renumbers the earlier nodes too. The cast requires
            // every node to be a UINodeDataModel.
            foreach (var group in AllNodes.Cast<UINodeDataModel>().GroupBy(node => node.ReadableId))
            {
                var index = 0;
                foreach (var node in group)
                {
                    // Example: buttons named OK, OK and one with AutomationId cancel form groups
                    // Button_OK (2) and Button_cancel (1). The OK nodes get indexes 1 and 2 and
                    // TcxIDs Button_OK_1 and Button_OK_2, while the single node keeps index 0 and
                    // its plain ReadableId. With smart indexing off every index is 0, so alike
                    // nodes share one TcxID.
                    node.Index = IsSmartNamingAndIndexingEnabled && group.Count() > 1 ? ++index : 0;
                    node.TcxID = node.HasIndexes ? node.AppendIndex(node.Index) : node.ReadableId;
                }
            }
            // The lookup is built only after every TcxID has been reassigned; built earlier, it
            // would compare stale ids.
            var tcxIds = AllNodes.ToLookup(node => node.TcxID);
            foreach (UINodeDataModel node in AllNodes)
            {
                node.HasDuplicateTcxID = tcxIds[node.TcxID].Count() > 1;
            }
            DuplicateTcxIdCountUpdateEvent?.Invoke();
        }

        public void SwitchIDFormat()
        {
            UseLegacyControlIDFormat = !UseLegacyControlIDFormat;
            // ReadableId reads the format flag on each call, so the switch shows in TcxIDs only
            // after this reindex.
            ReIndexNode();
        }

        /// <summary>
        /// Only an element reporting the WPF framework id counts as managed; any other id,
        /// including an empty one, is unmanaged.
        /// </summary>
        public CaptureMode CheckUICaptureMode(Point mouseCordinates) =>
            AutomationElement.FromPoint(mouseCordinates).Current.FrameworkId == "WPF" ? CaptureMode.Managed : CaptureMode.Unmanaged;

        private static IEnumerable<IUINodeDataModel> WithDescendants(IUINodeDataModel node) =>
            new[] { node }.Concat(node.Children.SelectMany(WithDescendants));

        private void Capture<T>(T rootElement, Func<T, T> firstChild, Func<T, T> nextSibling,
            Func<T, IUINodeDataModel, IUINodeDataModel> makeNode, string step)
        {
            var watch = Stopwatch.StartNew();
            IUINodeDataModel Walk(T element, IUINodeDataModel parent, int depth)
            {
                var node = makeNode(element, parent);
                var child = firstChild(element);
                // A node is flagged only when it has a child and its depth has reached
                // MaxDepthForSearchingUITree, and then its children are not walked. A leaf at the
                // limit is not flagged, and with a limit of 0 only the root is captured.
                node.HighlightIfDepthHits = child != null && depth >= MaxDepthForSearchingUITree;
                for (; child != null && !node.HighlightIfDepthHits; child = nextSibling(child))
                {
                    node.Children.Add(Walk(child, node, depth + 1));
                }
                return node;
            }
            var rootNode = Walk(rootElement, null, 0);
            TreeNodes.Add(rootNode);
            // Reindexing has to come before resolution because loaded nodes are matched by TcxID.
            ReIndexNode();
            ResolveLoadedNodes();
            ShowDepthNotification = AllNodes.Any(node => node.HighlightIfDepthHits);
            TreeDataModelNewRootNodeAddEvent?.Invoke(rootNode);
            // The node count covers all roots, not just this capture, and the elapsed time
            // includes reindexing and resolution.
            CaptureStatusMessageEvent?.Invoke(step, TotalNodeCount.ToString(), watch.ElapsedMilliseconds + " ms");
        }

        private void ResolveLoadedNodes()
        {
            var capturedNodes = AllNodes.ToLookup(node => node.TcxID);
            // The list copy lets resolved nodes be removed from the collection inside the loop.
            // When several captured nodes share a TcxID, only the first in preorder takes the
            // loaded state.
            foreach (var loadedNode in LoadedUnresolvedTreeNodes.ToList())
            {
                var node = capturedNodes[loadedNode.TcxID].FirstOrDefault();
                if (node != null)
                {
                    node.Checked = loadedNode.Checked;
                    MapPropertyResolvedTcxId.Add(new KeyValuePair<string, string>(node.RuntimeId, loadedNode.TcxID));
                    LoadedUnresolvedTreeNodes.Remove(loadedNode);
                }
            }
        }
    }
}
