/*
 * Runs MonitorUnit initialise, release and select requests on a background thread. A caller's
 * request is stored under lockObj as one pending status and index. The AutoResetEvent wakes the
 * worker only while ChangeStatus has set the state to Running; the worker then takes and clears
 * the request and calls MonitorUnit. dllStatus drops to Release when work starts and returns to
 * Initial only through MonitorUnit's OnInitialDone, which is forwarded along with OnGetModelFail.
 * Start must run before any request, since it creates the event and the thread.
 */
namespace GamingMonitor
{
    using System;
    using System.Threading;
    using MonitorControlLibrary;
    using System.Windows.Forms;


    public class DeviceUnit
    {
        public enum DeviceStatus
        {
            None = 0, Initial = 1, Release = 2, Select = 3
        }

        private Thread TrdDll;
        private AutoResetEvent dllResetEvent;
        private bool IsTrdRunning = true;

        private enum State
        {
            Running
            , Idle
        }

        private State CurrentState;
        private DeviceStatus CurrentDevStatus;
        /// <summary>
        /// Release while a request runs or after a model failure, Initial after MonitorUnit's init
        /// is done, and None until either happens.
        /// </summary>
        private DeviceStatus dllStatus;
        private object lockStateObj = new object();
        private object lockObj = new object();
        private int monitorIndex;
        private MonitorUnit monitorUnit;
        
        public event EventHandler OnInitialDone;
        public event EventHandler OnGetModelFail;

        /// <summary>
        /// Both methods raise the forwarded events directly and leave dllStatus unchanged.
        /// </summary>
        public void InitFail()
        {
            if (OnGetModelFail != null)
            {
                OnGetModelFail(null, null);
            }
        }

        public void InitSuccess()
        {
            if (OnInitialDone != null)
            {
                OnInitialDone(null, null);
            }
        }

        public void Start()
        {
            monitorUnit = MonitorUnit.GetInstance();

            monitorUnit.OnInitialDone += new EventHandler(monitorUnit_OnInitialDone);
            monitorUnit.OnGetModelFail += new EventHandler(monitorUnit_OnGetModelFail);

            this.dllResetEvent = new AutoResetEvent(false);
            this.StartThread();
        }

        private void monitorUnit_OnGetModelFail(object sender, EventArgs e)
        {
            dllStatus = DeviceStatus.Release;
            if (OnGetModelFail != null)
            {
                OnGetModelFail(null, null);
            }
        }

        private void monitorUnit_OnInitialDone(object sender, EventArgs e)
        {
            dllStatus = DeviceStatus.Initial;

            if (OnInitialDone != null)
            {
                OnInitialDone(null, null);
            }
        }

        public DeviceStatus GetDllStatus()
        {
            return dllStatus;
        }

        public void SettingChange(DeviceStatus status)
        {
            this.OnSettingChanged(status, 0);
        }

        public void SelectMonitor(int index)
        {
            this.OnSettingChanged(DeviceStatus.Select, index);
        }

        /// <summary>
        /// The flag is cleared before the event is disposed. The waiting worker then gets
        /// ObjectDisposedException from WaitOne and leaves its loop, and later notifications land
        /// in the catch in NotifyThread.
        /// </summary>
        public void Dispose()
        {
            IsTrdRunning = false;

            dllResetEvent.Dispose();
            monitorUnit.Release();
            CloseThread();
        }

        public void ChangeStatus(bool isRunning)
        {
            lock (lockStateObj)
            {
                if (isRunning)
                {
                    CurrentState = State.Running;
                }
                else
                {
                    CurrentState = State.Idle;
                }
            }
        }

        private void ClearCurrentSetting()
        {
            lock (lockObj)
            {
                this.monitorIndex = 0;
                this.CurrentDevStatus = DeviceStatus.None;
            }
        }

        /// <summary>
        /// There is one pending slot, so a second request made before the worker runs replaces the
        /// first. While the state is Idle, the request is stored but the worker is not woken.
        /// </summary>
        private void OnSettingChanged(DeviceStatus status, int index)
        {
            lock (lockObj)
            {
                try
                {
                    CurrentDevStatus = status;
                    monitorIndex = index;

                    if (CurrentState == State.Running)
                    {
                        this.NotifyThread();
                    }
                }
                catch
                {

                }
            }
        }

        private void NotifyThread()
        {
            try
            {
                this.dllResetEvent.Set();
            }
            catch (System.ObjectDisposedException)
            {
            }
            catch
            {

            }
        }

        private void StartThread()
        {
            IsTrdRunning = true;
            this.TrdDll = new Thread(new ThreadStart(RunInit));

            this.TrdDll.IsBackground = true;
            this.TrdDll.Start();
        }

        private void CloseThread()
        {
            IsTrdRunning = false;

            if (this.TrdDll != null && this.TrdDll.IsAlive)
            {
                try
                {
                    this.TrdDll.Abort();
                }
                catch
                {

                }
                finally
                {
                    this.TrdDll = null;
                }
            }
        }

        private void RunInit()
        {
            try
            {
                while (IsTrdRunning)
                {
                    this.dllResetEvent.WaitOne();

                    // If the worker wakes while Idle, the request stays in place and runs only
                    // after a later wake in the Running state.
                    if (CurrentState == State.Running)
                    {
                        DeviceStatus status;
                        int index;
                        lock (lockObj)
                        {
                            status = CurrentDevStatus;
                            index = this.monitorIndex;
                            // Copying and clearing under the same lock means a request stored
                            // after this point is kept for the next wake.
                            this.ClearCurrentSetting();
                        }

                        // Any real request marks the SDK as not ready until MonitorUnit reports
                        // init done.
                        if (status != DeviceStatus.None)
                        {
                            dllStatus = DeviceStatus.Release;
                        }

                        if (status == DeviceStatus.Initial)
                        {
                            monitorUnit.Initialize();
                        }
                        else if (status == DeviceStatus.Release)
                        {
                            monitorUnit.Release();
                        }
                        else if (status == DeviceStatus.Select)
                        {
                            monitorUnit.InitMonitor(index);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
