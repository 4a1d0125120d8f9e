// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: the saved
// split window actions and the unsaved one used outside action mode. Returned by ISecondScreen.GetActViewModel();
// the callers never write this type's name, it is the stand-in's own.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SecondScreenLibrary.SplitWindowAction
{
    public class ActionListViewModel : INotifyPropertyChanged
    {
        ActionInfo currentAction;

        public event PropertyChangedEventHandler PropertyChanged;

        internal ActionListViewModel()
        {
            ActionList = new ObservableCollection<ActionInfo>();
            NorActionInfo = new ActionInfo();
            NorActionInfo.EnsureSlots();
        }

        /// <summary>The saved actions; LoadActionList refills this same collection.</summary>
        public ObservableCollection<ActionInfo> ActionList { get; private set; }

        /// <summary>The action edited and applied when no saved action is chosen.</summary>
        public ActionInfo NorActionInfo { get; private set; }

        /// <summary>
        /// Action chosen with SecondScreenViewModel.ChangeActionCommand (or bound to a list's selection); null for
        /// NorActionInfo. Setting it pads the action's slots.
        /// </summary>
        public ActionInfo CurrentAction
        {
            get { return currentAction; }
            set
            {
                if (value != null)
                    value.EnsureSlots();
                currentAction = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("CurrentAction"));
            }
        }

        public void LoadActionList(ObservableCollection<ActionInfo> actions)
        {
            // Copied first: actions may be ActionList itself.
            List<ActionInfo> loaded = actions == null ? new List<ActionInfo>() : new List<ActionInfo>(actions);
            ActionList.Clear();
            CurrentAction = null;
            foreach (ActionInfo action in loaded)
            {
                if (action == null)
                    continue;
                action.EnsureSlots();
                ActionList.Add(action);
            }
        }
    }
}
