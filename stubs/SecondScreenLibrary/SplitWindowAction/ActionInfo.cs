// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: a split window
// action, i.e. a named set of applications put into the panes of one layout on one monitor.
using System.Collections.ObjectModel;

namespace SecondScreenLibrary.SplitWindowAction
{
    public class ActionInfo
    {
        /// <summary>Application slots per action: one per pane of the largest layout.</summary>
        internal const int SlotCount = 5;

        ActionBoundType actionBound;

        public ActionInfo()
        {
            ProcessPath = new ObservableCollection<ProcessInfo>();
        }

        public string ActionName { get; set; }

        /// <summary>Monitor the windows go to; null means the primary monitor.</summary>
        public DeviceInfo Device { get; set; }

        public ActionBoundType ActionBound
        {
            get { return actionBound; }
            set { actionBound = value; UpdateEnabled(); }
        }

        /// <summary>Application slots in pane order; the library keeps SlotCount of them. Settable for a saved copy.</summary>
        public ObservableCollection<ProcessInfo> ProcessPath { get; set; }

        /// <summary>
        /// The layout under its BoundsType name, the scheme WindowListViewModel.BoundsTypeList offers
        /// (ActionBound.ToString() gives the other scheme: TripleLeft for tripleWindow).
        /// </summary>
        public string BoundsTypeName
        {
            get { return Bounds.ToString(); }
            set
            {
                BoundsType bounds;
                if (System.Enum.TryParse(value, out bounds))
                    ActionBound = (ActionBoundType)(int)bounds;
            }
        }

        internal BoundsType Bounds
        {
            get { return (BoundsType)(int)actionBound; }
        }

        /// <summary>Pads the slots to SlotCount and enables those the layout has a pane for.</summary>
        internal void EnsureSlots()
        {
            while (ProcessPath.Count < SlotCount)
                ProcessPath.Add(new ProcessInfo());
            UpdateEnabled();
        }

        void UpdateEnabled()
        {
            int panes = BoundsLayout.GetRegions(Bounds, System.Drawing.Rectangle.Empty).Length;
            for (int i = 0; i < ProcessPath.Count; i++)
                ProcessPath[i].Enabled = i < panes;
        }
    }
}
