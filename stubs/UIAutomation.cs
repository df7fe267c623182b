// Stand-in for Windows UI Automation, which runs only on Windows: a desktop of plain elements
// that the caller lays out with Add.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Automation
{
    /// <summary>
    /// An element of the stand-in desktop; Current returns the element itself.
    /// </summary>
    public class AutomationElement
    {
        public static readonly AutomationElement RootElement = new AutomationElement();
        private static int lastId;
        private readonly int id = ++lastId;
        internal readonly List<AutomationElement> children = new List<AutomationElement>();
        internal AutomationElement parent;
        public string Name = "", AutomationId = "", ClassName = "", FrameworkId = "";
        public ControlType ControlType = ControlType.Pane;
        public Rect BoundingRectangle;

        public AutomationElement Current => this;

        public AutomationElement Add(AutomationElement child)
        {
            child.parent = this;
            children.Add(child);
            return child;
        }

        public static AutomationElement FromPoint(Point point)
        {
            var element = RootElement;
            AutomationElement inner;
            while ((inner = element.children.LastOrDefault(child => child.BoundingRectangle.Contains(point))) != null)
            {
                element = inner;
            }
            return element;
        }

        public int[] GetRuntimeId() => new[] { 42, id };
    }

    /// <summary>
    /// The type of an element, as UI Automation names and numbers it.
    /// </summary>
    public class ControlType
    {
        public static readonly ControlType Button = new ControlType(50000, "Button"), Window = new ControlType(50032, "Window"), Pane = new ControlType(50033, "Pane");

        private ControlType(int id, string name)
        {
            Id = id;
            ProgrammaticName = "ControlType." + name;
        }

        public int Id { get; }

        public string ProgrammaticName { get; }
    }

    /// <summary>
    /// Walks the stand-in desktop; null at the end.
    /// </summary>
    public class TreeWalker
    {
        public static readonly TreeWalker ControlViewWalker = new TreeWalker();

        public AutomationElement GetFirstChild(AutomationElement element) => element.children.FirstOrDefault();

        public AutomationElement GetNextSibling(AutomationElement element) =>
            element.parent?.children.SkipWhile(child => child != element).Skip(1).FirstOrDefault();
    }
}

namespace interop.UIAutomationCore
{
    public interface IUIAutomationElement
    {
    }
}
