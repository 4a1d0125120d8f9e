/*
 * Keeps the window list view model's layout-type choices in step with the connected displays. Both
 * view models must first be handed in through InitWndListInstance and InitDevListInstance. After
 * that, RefreshBoundList scans the display device names for a known model and picks that model's
 * MonitorBaseBounds subclass, or the base set if none matches. UpdateBounds then edits
 * wndListViewModel.BoundsTypeList in place so it matches the chosen set.
 */
using GamingMonitor.Features.SplitWindow.MonitorBounds;
using SecondScreenLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GamingMonitor.Features.SplitWindow
{
    class BoundTypeCoordinator
    {
        public WindowListViewModel wndListViewModel;
        private DeviceListViewModel devListViewModel;

        /// <summary>
        /// Keys are upper-case model tokens, compared exactly against the pieces of a device
        /// FriendlyName; two different keys can share one bounds type.
        /// </summary>
        private Dictionary<string, MonitorBaseBounds> MonitorBoundsDictonary = new Dictionary<string, MonitorBaseBounds>()
        {
            { "PELRAVEL MAG321CQR", new MAG321CQR() },
            { "PELRAVEL MPG341CQR", new MPG341CQR() },
            { "MSIMPG341CQRV", new MPG341CQR() }
        };

        public BoundTypeCoordinator()
        {
        }

        public void InitWndListInstance(WindowListViewModel instance)
        {
            this.wndListViewModel = instance;

            wndListViewModel.PropertyChanged += WndListViewModel_PropertyChanged;
        }

        private void WndListViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public void InitDevListInstance(DeviceListViewModel instance)
        {
            this.devListViewModel = instance;
        }

        public void RefreshBoundList()
        {
            // Starts from the base set, so with no devices or no known model the list falls back
            // to the ten common layouts.
            MonitorBaseBounds monitorBounds = new MonitorBaseBounds();

            foreach (var dev in devListViewModel.DisplayDevList)
            {
                // Example: a FriendlyName of "abc | model x" becomes ["ABC", "MODEL X"]. Only the
                // exact " | " separator splits, and upper-casing lets the pieces match the
                // upper-case keys.
                string[] devModels = dev.FriendlyName.ToUpperInvariant().Split(new string[] { " | " },StringSplitOptions.None);

                foreach(var model in devModels)
                {
                    if (MonitorBoundsDictonary.ContainsKey(model))
                    {
                        // Later matches overwrite earlier ones, so when several known models are
                        // attached, the last one found across all devices wins.
                        monitorBounds = MonitorBoundsDictonary[model];
                    }
                }
            }

            UpdateBounds(monitorBounds);
        }

        private void UpdateBounds(MonitorBaseBounds bounds)
        {
            // Removals are gathered in a separate list first, because removing from BoundsTypeList
            // while enumerating it would throw.
            List<string> needRemoveBounds = new List<string>();
            foreach (var boundType in wndListViewModel.BoundsTypeList)
            {
                if (!bounds.GetBoundTypeList().Contains(boundType))
                {
                    needRemoveBounds.Add(boundType);
                }
            }

            foreach(var bound in needRemoveBounds)
            {
                wndListViewModel.BoundsTypeList.Remove(bound);
            }

            // Missing types are appended in the order GetBoundTypeList gives them, and entries
            // already present keep their position. So switching from the base set to a model
            // subclass adds quintupleCenter24 and then quintupleCenter at the end.
            foreach(var bound in bounds.GetBoundTypeList())
            {
                if (!wndListViewModel.BoundsTypeList.Contains(bound))
                {
                    wndListViewModel.BoundsTypeList.Add(bound);
                }
            }
        }
    }





}
