using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace GoldenEye.Model.Interface
{
    /// <summary>
    /// Declaration of Tcx Node which represents, UI tree objects.
    /// This interface contains name space for all the properties to load and save
    /// xml and captured properties.
    /// </summary>
    public interface IUINodeDataModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the AutomationID property.
        /// </summary>
        string AutomationID { get; set; }

        /// <summary>
        /// Gets or sets the BoundingRectangle property.
        /// </summary>
        Rect BoundingRectangle { get; set; }

        /// <summary>
        /// Gets or sets the OrgAutomationId property.
        /// </summary>
        string OrgAutomationId { get; set; }

        /// <summary>
        /// Gets or sets the Checked property, nullable type.
        /// </summary>
        bool? Checked { get; set; }
        /// <summary>
        /// Gets the ObservableCollection of Children property.
        /// </summary>
        ObservableCollection<IUINodeDataModel> Children { get; }

        /// <summary>
        /// Gets or sets the ClassName property.
        /// </summary>
        string ClassName { get; set; }

        /// <summary>
        /// Gets or sets the OrgClassName property.
        /// </summary>
        string OrgClassName { get; set; }

        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the OrgName property.
        /// </summary>
        string OrgName { get; set; }

        /// <summary>
        /// Gets the RuntimeId property.
        /// </summary>
        string RuntimeId { get; }

        /// <summary>
        /// Gets ReferenceContainerId property.
        /// </summary>
        string ReferenceContainerId { get; }

        /// <summary>
        /// Gets ControlType property.
        /// </summary>
        string ControlType { get; }

        /// <summary>
        /// Gets or sets TcxID property.
        /// </summary>
        string TcxID { get; set; }

        /// <summary>
        /// Gets HasDuplicateTcxID property.
        /// </summary>
        bool HasDuplicateTcxID { get; }

        /// <summary>
        /// Returns is set to true if node has index name appended string.
        /// </summary>
        bool HasIndexes { get; }
        
        /// <summary>
        /// Gets Index currently holded by node.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Gets or sets AutomationIDChecked property.
        /// </summary>
        bool AutomationIDChecked { get; set; }

        /// <summary>
        /// Gets or sets NameChecked property.
        /// </summary>
        bool NameChecked { get; set; }

        /// <summary>
        /// Gets or sets ClassNameChecked property.
        /// </summary>
        bool ClassNameChecked { get; set; }

        /// <summary>
        /// Gets or sets HighlightIfDepthHits property.
        /// </summary>
        bool HighlightIfDepthHits { get; set; }

    }
}
