/*
 * Holds one captured or loaded UI element, keeping both the original and the editable copies of
 * its identifying properties. From these and the owning tree's format flag it derives its readable
 * id and indexed TcxID forms. Only Checked, TcxID and HasDuplicateTcxID raise PropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using GoldenEye.Model.Interface;

namespace GoldenEye.Model
{
    /// <summary>
    /// A node of the captured UI tree, with its TcxID.
    /// </summary>
    public class UINodeDataModel : IUINodeDataModel, IReadableId
    {
        private readonly ITreeDataModel tree;
        private bool? isChecked = false;
        private string tcxId;
        private bool hasDuplicateTcxId;

        public UINodeDataModel(ITreeDataModel tree, IUINodeDataModel parent, string controlType, string runtimeId, string automationId, string name, string className, Rect boundingRectangle)
        {
            this.tree = tree;
            ControlType = controlType;
            RuntimeId = runtimeId;
            // Roots and loaded nodes have no parent, so their container id is null.
            ReferenceContainerId = parent?.RuntimeId;
            AutomationID = OrgAutomationId = automationId;
            Name = OrgName = name;
            ClassName = OrgClassName = className;
            BoundingRectangle = boundingRectangle;
            // A property is marked for use only when it is non-empty; a null value gives false
            // through the lifted comparison.
            AutomationIDChecked = automationId?.Length > 0;
            NameChecked = name?.Length > 0;
            ClassNameChecked = className?.Length > 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string AutomationID { get; set; }

        public Rect BoundingRectangle { get; set; }

        public string OrgAutomationId { get; set; }

        public bool? Checked
        {
            get => isChecked;
            set => Set(ref isChecked, value, nameof(Checked));
        }

        public ObservableCollection<IUINodeDataModel> Children { get; } = new ObservableCollection<IUINodeDataModel>();

        public string ClassName { get; set; }

        public string OrgClassName { get; set; }

        public string Name { get; set; }

        public string OrgName { get; set; }

        public string RuntimeId { get; }

        public string ReferenceContainerId { get; }

        public string ControlType { get; }

        public string TcxID
        {
            get => tcxId;
            set => Set(ref tcxId, value, nameof(TcxID));
        }

        public bool HasDuplicateTcxID
        {
            get => hasDuplicateTcxId;
            set => Set(ref hasDuplicateTcxId, value, nameof(HasDuplicateTcxID));
        }

        public bool HasIndexes => Index > 0;

        public int Index { get; set; }

        public bool AutomationIDChecked { get; set; }

        public bool NameChecked { get; set; }

        public bool ClassNameChecked { get; set; }

        public bool HighlightIfDepthHits { get; set; }

        /// <summary>
        /// Uses the first checked value among AutomationID, Name and ClassName, with non-word
        /// characters removed. Example: a Button named "O K!" with no automation id gives
        /// "Button_OK", or just "OK" in legacy format. With nothing checked, the result is the bare
        /// prefix, such as "Window_".
        /// </summary>
        public string ReadableId => (tree.UseLegacyControlIDFormat ? "" : ControlType.Replace("ControlType.", "") + "_") +
            Regex.Replace(AutomationIDChecked ? AutomationID : NameChecked ? Name : ClassNameChecked ? ClassName : "", @"\W", "");

        /// <summary>
        /// Gives forms such as "Button_OK[2]", where AppendIndex gives "Button_OK_2".
        /// </summary>
        public string AppendIndexInDuplicateLabelFormat(int index) => ReadableId + "[" + index + "]";

        public string AppendIndex(int index) => ReadableId + "_" + index;

        /// <summary>
        /// The notification is raised on every assignment, including one that leaves the value
        /// unchanged.
        /// </summary>
        private void Set<T>(ref T field, T value, string propertyName)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
