/*
 * Declares the event delegate types and the contract for the captured UI tree model. The model
 * builds nodes from a managed or an unmanaged automation root, loads and saves them as XML, and
 * exposes node counts and settings as properties. Listeners learn of clears, new root nodes, count
 * changes, capture progress and failed saves through the events.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using GoldenEye.Common;
using System.Windows.Automation;
using interop.UIAutomationCore;
using System.Windows;

namespace GoldenEye.Model.Interface
{
	#region Delegates
	public delegate void TopCatMacroCountChangedDelegate();
	public delegate void TreeDataModelClearedDelegate();
	public delegate void TreeDataModelNewRootNodeAddDelegate(IUINodeDataModel rootNode);
    /// <summary>
    /// IKeyHookToCaptureUI raises its detection event with this delegate, handing over the mouse
    /// point.
    /// </summary>
    public delegate void KeyPressReturnsMouseCoordinateDelegate(Point mouseCoordinates);
    public delegate void DuplicateTcxIdCountUpdateDelegate();
    /// <summary>
    /// Only the exception's message text reaches subscribers, not the exception object.
    /// </summary>
    public delegate void SaveFailedDelegate(string exceptionMessage);
    /// <summary>
    /// Step, status and time all arrive as strings, so subscribers display them without parsing.
    /// </summary>
    public delegate void CaptureStatusMessageDelegate(string step, string status, string time);
	#endregion

	public interface ITreeDataModel
	{
		event TopCatMacroCountChangedDelegate TopCatMacroCountChangedEvent;
		event TreeDataModelClearedDelegate TreeDataModelClearedEvent;
		event TreeDataModelNewRootNodeAddDelegate TreeDataModelNewRootNodeAddEvent;
        event DuplicateTcxIdCountUpdateDelegate DuplicateTcxIdCountUpdateEvent;
        event CaptureStatusMessageDelegate CaptureStatusMessageEvent;
        event SaveFailedDelegate SaveFailedEvent;

		int MacroCount
		{
			get;
			set;
		}

		bool ShowDepthNotification
		{
			get;
			set;
		}

		int CheckedNodeCount
		{
			get;
		}

		int TotalNodeCount
		{
			get;
		}

        int UnResolvedSymbolsCount
        {
            get;
        }

        int PropertyCount
        {
            get;
        }

		ObservableCollection<IUINodeDataModel> TreeNodes
		{
			get;
		}

        ObservableCollection<IUINodeDataModel> LoadedUnresolvedTreeNodes
        {
            get;
        }

		int DuplicateNodeCount
		{
			get;
		}

		bool IsSmartNamingAndIndexingEnabled
		{
			get; set;
		}

		bool HasAnyNodeSelected
		{
			get;
		}

        ObservableCollection<KeyValuePair<string, string>> MapPropertyResolvedTcxId { get; }

        int MaxDepthForSearchingUITree
        {
            get; set;
        }

        bool UseLegacyControlIDFormat
        {
            get; set;
        }

		void ManagedCaptureFromUI(AutomationElement rootElement);

        /// <summary>
        /// Unlike managed capture, the unmanaged path also receives the mouse coordinates along
        /// with the root element.
        /// </summary>
        void UnmanagedCaptureFromUI(IUIAutomationElement rootElement, Point mouseCordinates);

		void Clear();

		void LoadGoldenEyeXml(string fileName);

		long SaveGoldenEyeXml(string filename);

		void CheckUncheckAll(bool value);

        void ReIndexNode();

        void SwitchIDFormat();

        /// <summary>
        /// Returns the capture mode for the given mouse point; ICaptureWindow offers a managed and
        /// an unmanaged root lookup from the same kind of point.
        /// </summary>
        CaptureMode CheckUICaptureMode(Point mouseCordinates);
	}
}
