/*
 * Owns the feature controls for CtrlFeatures. At construction it creates one control per tab
 * through CtrlFactory, caches each by type, and then tracks which one is selected. SelectControl
 * unselects the previous control and moves the OnControlEvent subscription to the new one, so only
 * the selected control's events are handled. Scenario-action start and done events, and
 * SplitWindow control events, surface as OnSplitWindowActStart and OnMoveWindowCompleted. Close
 * asks every cached control that implements IControl to close.
 */
using GamingMonitor.Features.Interface;
using GamingMonitor.Features.ScenarioActions.Control;
using GamingMonitor.Features.SplitWindow.Control;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace GamingMonitor.Features
{
    class FeaturesViewModel
    {
        /// <summary>
        /// The dictionary is static, so all instances share one cache. AddControl keeps the first
        /// control stored for a type. A later instance reuses that control and does not attach its
        /// own scenario handlers to it.
        /// </summary>
        public static Dictionary<CtrlFactory.CtrlType, UserControl> ControlDictionary
            = new Dictionary<CtrlFactory.CtrlType, UserControl>();
        public CtrlInfoProvider ctrlInfoProvider;
        /// <summary>
        /// This starts as the enum default, SplitWindow. So the first SelectControl(SplitWindow)
        /// finds the same control as both last and current: it is unselected and unsubscribed, then
        /// selected and subscribed again.
        /// </summary>
        private CtrlFactory.CtrlType LastSelectControlType;

        public event EventHandler OnMoveWindowCompleted;
        public event EventHandler OnMicroKeyPressed;
        public event EventHandler OnSplitWindowActStart;
        //########################################################################################
        public FeaturesViewModel()
        {
            ctrlInfoProvider = new CtrlInfoProvider();
            Init();
        }

        //########################################################################################
        public UserControl GetControl(CtrlFactory.CtrlType type)
        {
            try
            {
                // Returns null for a type with no cached control, such as one whose factory call
                // gave null.
                if (ControlDictionary.ContainsKey(type))
                {
                    return ControlDictionary[type];
                }
            }
            catch
            {

            }
            return null;
        }

        //########################################################################################
        public void SelectControl(CtrlFactory.CtrlType type)
        {
            var curSelectedCtrl = GetControl(type) as IControl;

            // A type with no cached control, or one that is not an IControl, leaves the current
            // selection and subscription untouched.
            if (curSelectedCtrl == null)
            {
                return;
            }

            var lastSelectedCtrl = GetControl(LastSelectControlType) as IControl;
            if (lastSelectedCtrl != null)
            {
                lastSelectedCtrl.Unselect();
                // The handler is removed before being added to the new control, so it stays
                // attached to one control only. A deselected control's events then stop reaching
                // this class.
                lastSelectedCtrl.OnControlEvent -= curSelectedControl_OnControlEvent;
            }
            curSelectedCtrl.Select();
            curSelectedCtrl.OnControlEvent += curSelectedControl_OnControlEvent;

            LastSelectControlType = type;
        }

        public void SendMsgToControl(int msg, System.IntPtr wParam, System.IntPtr lParam)
        {
            var curSelectedCtrl = GetControl(LastSelectControlType) as IControl;
            if (curSelectedCtrl == null)
            {
                return;
            }

            curSelectedCtrl.ReceiveMessage(msg, wParam, lParam);
        }

        private void curSelectedControl_OnControlEvent(object sender, System.EventArgs e)
        {
            // Controls must raise OnControlEvent with their CtrlType boxed as the sender, because
            // the unboxing cast needs that exact type.
            CtrlFactory.CtrlType type = (CtrlFactory.CtrlType)sender;

            // Only the SplitWindow control's events are forwarded, and events from other types are
            // dropped.
            if (type == CtrlFactory.CtrlType.SplitWindow)
            {
                if (OnMoveWindowCompleted != null)
                {
                    OnMoveWindowCompleted(null, null);
                }
            }
        }


        //########################################################################################
        public void Close()
        {
            // This walks the tab list rather than the dictionary, so only types listed there are
            // closed.
            foreach (TabInfo ctrlInfo in ctrlInfoProvider.CtrlInfoList)
            {
                CloseControl(ctrlInfo.Type);
            }
        }

        //########################################################################################
        private void Init()
        {
            foreach (TabInfo ctrlInfo in ctrlInfoProvider.CtrlInfoList)
            {
                AddControl(ctrlInfo.Type, CtrlFactory.newInstance(ctrlInfo.Type));
            }
        }
        //########################################################################################
        private void AddControl(CtrlFactory.CtrlType type, UserControl ctrl)
        {
            if (ctrl == null)
            {
                return;
            }

            try
            {
                if (!ControlDictionary.ContainsKey(type))
                {
                    ControlDictionary.Add(type, ctrl);

                    // The scenario-action control is the only one whose own events are wired here.
                    // They feed OnMoveWindowCompleted and OnSplitWindowActStart.
                    if (type == CtrlFactory.CtrlType.SplitWindowAction)
                    {
                        (ctrl as CtrlScenarioAction).onScenarioActionDone += FeaturesViewModel_onScenarioActionDone;
                        (ctrl as CtrlScenarioAction).onScrnatioActionStart += FeaturesViewModel_onScrnatioActionStart;
                    }
                }
            }
            catch
            {
            }
        }

        private void FeaturesViewModel_onScrnatioActionStart(object sender, System.EventArgs e)
        {
            if (OnSplitWindowActStart != null)
            {
                OnSplitWindowActStart(null, null);
            }
        }

        private void FeaturesViewModel_onScenarioActionDone(object sender, System.EventArgs e)
        {
            if (OnMoveWindowCompleted != null)
            {
                OnMoveWindowCompleted(null, null);
            }
        }

        //########################################################################################

        //########################################################################################
        private void CloseControl(CtrlFactory.CtrlType type)
        {
            try
            {
                if (ControlDictionary.ContainsKey(type))
                {
                    var controlInstance = ControlDictionary[type] as GamingMonitor.Features.Interface.IControl;
                    if (controlInstance != null)
                    {
                        controlInstance.Close();
                    }
                }
            }
            catch
            {
            }
        }

    }

}
