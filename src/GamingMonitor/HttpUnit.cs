/*
 * Runs barcode registration requests on a single background worker thread. CheckBarCode and
 * SendBarCode only store the wanted action in CurStatus under a lock and signal an auto-reset
 * event. Run wakes on each signal, takes and clears the pending action, and calls checkBarCode or
 * sendBarCode. Both actions skip the network when the registry already holds a mark for the stored
 * barcode; otherwise they start an asynchronous request whose completion handler writes that mark
 * on success. Only the check path reports back, through OnCheckDone, and nothing is processed
 * until Start has launched the worker.
 */
using GamingMonitor.Helper;
using System;
using System.Threading;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace GamingMonitor
{
    public class HttpUnit
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call and returned on every later one.
        /// </summary>
        private static HttpUnit instance;

        /// <summary>
        /// The action the worker should take on its next pass; None makes that pass do nothing.
        /// </summary>
        public enum HttpStatus
        {

            Send,
            Check,
            None
        }


        /// <summary>
        /// Starts unsignaled, so the worker blocks until the first request. Several requests made
        /// before the worker wakes collapse into one pass, which sees only the last stored status.
        /// </summary>
        private AutoResetEvent autoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Loop condition for Run; CloseThread clears it.
        /// </summary>
        private bool IsTrdRunning = true;
        /// <summary>
        /// Written by OnSettingChange and read and reset by Run, always under lockObj.
        /// </summary>
        private HttpStatus CurStatus = HttpStatus.None;

        private Thread HttpTrd;        

        public static HttpUnit GetInstance()
        {
            if (instance == null)
            {
                instance = new HttpUnit();
            }
            return instance;
        }

        /// <summary>
        /// Raised only by the check path, with the result passed as the sender: true when the
        /// barcode is already marked or the server confirms it, false otherwise. The EventArgs
        /// argument is always null. Handlers are called from the worker thread or the request's
        /// completion callback, not from the caller's thread.
        /// </summary>
        public event EventHandler OnCheckDone;

        private object lockObj = new object();


        /// <summary>
        /// A barcode already marked in the registry reports true at once, and a blank one reports
        /// false. Otherwise the barcode is posted as a form field and the outcome arrives in
        /// HttpPost_UploadValuesCompleted.
        /// </summary>
        private void checkBarCode()
        {
            string b = AppSetting.GetBarCode();
            bool edid = RegistryUnit.GetEDIDReg(b);
            if (!edid)
            {
                if (!string.IsNullOrWhiteSpace(b))
                {
         
                    using (WebClient webclient = new WebClient())
                    {

                        // Uses the system proxy with the current user's default network
                        // credentials, so the request can pass through an authenticating proxy.
                        IWebProxy defaultWebProxy =
                            WebRequest.GetSystemWebProxy();
                        defaultWebProxy.Credentials =
                            CredentialCache.DefaultNetworkCredentials;

                        webclient.Proxy = defaultWebProxy;
                        webclient.Headers.Add("Content-Type",
                                              "application/x-www-form-urlencoded");
                        webclient.Encoding = Encoding.UTF8;

                        // Must be attached before the request starts, because the completion
                        // handler is the only place the server's answer is read.
                        webclient.UploadValuesCompleted +=
                                  new UploadValuesCompletedEventHandler
                                      (HttpPost_UploadValuesCompleted);


                        NameValueCollection _postData =
                            new NameValueCollection();
                        // Sent as Base64 of the UTF-8 bytes; for example, "AB12" becomes
                        // "QUIxMg==".
                        _postData.Add("b", Base64Encode(b));
                        try
                        {

                            // Returns without waiting; the response is handled in
                            // HttpPost_UploadValuesCompleted.
                            webclient.UploadValuesAsync(new
                            Uri("https://product-check.example/ap_register/mnt_check/"),
                            _postData);

                        }
                        catch (WebException ex)
                        {

                        }
                        catch (Exception ex)
                        {
                        }

                    }
                }
                else
                {
                    // There is nothing to check without a barcode, so this is reported as not
                    // registered.
                    if (OnCheckDone != null)
                    {
                        OnCheckDone(false, null);
                    }
                }
            }
            else
            {
                if (OnCheckDone != null)
                {
                    OnCheckDone(true, null);
                }
            }
        }

        /// <summary>
        /// A cancelled or failed request reports false. Otherwise the body is decoded as UTF-8,
        /// lowercased, and any "y" counts as success: "Yes" becomes "yes" and passes, "N" becomes
        /// "n" and fails. On success the barcode is marked in the registry, so later checks skip
        /// the network.
        /// </summary>
        private void HttpPost_UploadValuesCompleted(object sender,
                                UploadValuesCompletedEventArgs e)
        {


            if (e.Cancelled)
            {
                if (OnCheckDone != null)
                {
                    OnCheckDone(false, null);
                }
                return;
            }
            if (e.Error != null)
            {
                if (OnCheckDone != null)
                {
                    OnCheckDone(false, null);
                }
                return;
            }

            if (e.Result != null)
            {
                if (Encoding.UTF8.GetString(e.Result).ToLower().Contains("y"))
                {
                    // Reads the barcode from settings again instead of reusing the value that was
                    // sent.
                    RegistryUnit.SetEDIDReg(AppSetting.GetBarCode());

                    if (OnCheckDone != null)
                    {
                        OnCheckDone(true, null);
                    }
                }
                else
                {

                    if (OnCheckDone != null)
                    {
                        OnCheckDone(false, null);
                    }
                }
            }

        }


        /// <summary>
        /// Uses the same registry and blank guards as the check path, but sends a GET request and
        /// reports nothing back. A marked or blank barcode makes it do nothing.
        /// </summary>
        private void sendBarCode()
        {
            string b = AppSetting.GetBarCode();

            bool edid = RegistryUnit.GetEDIDReg(b);
            if (!edid)
            {
                if (!string.IsNullOrWhiteSpace(b))
                {
                    using (WebClient webclient = new WebClient())
                    {

                        IWebProxy defaultWebProxy =
                            WebRequest.GetSystemWebProxy();
                        defaultWebProxy.Credentials =
                            CredentialCache.DefaultNetworkCredentials;

                        webclient.Proxy = defaultWebProxy;
                        webclient.Headers.Add("Content-Type",
                                              "application/x-www-form-urlencoded");
                        webclient.Encoding = Encoding.UTF8;

                        webclient.DownloadStringCompleted +=
                                  new DownloadStringCompletedEventHandler
                                      (HttpGet_DownloadStringCompleted);

                        try
                        {

                            // The barcode goes in the path and the first boot time in the query
                            // parameter b.
                            webclient.DownloadStringAsync(new
                            Uri("https://product-check.example/ap_register/mnt/" + b + "?b="+AppSetting.GetFirstBootTime()));
               
                        }
                        catch (WebException ex)
                        {
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Any response that completes without error marks the barcode, whatever its content. On
        /// cancellation or error the registry is left unchanged, so a later send tries again.
        /// </summary>
        private void HttpGet_DownloadStringCompleted(object sender,
                                DownloadStringCompletedEventArgs e)
        {

            if (e.Cancelled)
            {
                return;
            }
            if (e.Error != null)
            {
                return;
            }

            if (e.Result != null)
            {
                RegistryUnit.SetEDIDReg(AppSetting.GetBarCode());
            }
        }

        private string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// A request made before Start leaves the event set, so the worker handles it as soon as it
        /// begins waiting.
        /// </summary>
        public void Start()
        {
            StartThread();
        }

        /// <summary>
        /// After this the event is disposed, and later requests fail inside NotifyThread, which
        /// catches the exception, so they have no effect.
        /// </summary>
        public void Dispose()
        {
            autoResetEvent.Dispose();
            CloseThread();
        }

        public void CheckBarCode()
        {
            OnSettingChange(HttpStatus.Check);
        }

        public void SendBarCode()
        {
            OnSettingChange(HttpStatus.Send);
        }


        /// <summary>
        /// Replaces any pending action the worker has not yet taken, then wakes the worker.
        /// </summary>
        private void OnSettingChange(HttpStatus status)
        {
            lock (lockObj)
            {
                try
                {
                    CurStatus = status;
                    NotifyThread();
                }
                catch
                {

                }
            }

        }

        /// <summary>
        /// Called from Run while lockObj is already held; Monitor locks are reentrant on the same
        /// thread, so this nested lock does not block.
        /// </summary>
        private void ClearCurrentSetting()
        {
            lock (lockObj)
            {
                CurStatus = HttpStatus.None;
            }
        }

        private void NotifyThread()
        {
            try
            {
                autoResetEvent.Set();
            }
            catch (ObjectDisposedException)
            {
            }
            catch
            {
            }
        }

        private void StartThread()
        {
            IsTrdRunning = true;
            HttpTrd = new Thread(Run);
            // A background thread does not keep the process alive when the application exits.
            HttpTrd.IsBackground = true;
            HttpTrd.Start();
        }

        /// <summary>
        /// Clearing the flag alone cannot release a worker blocked in WaitOne, so the thread is
        /// also aborted.
        /// </summary>
        private void CloseThread()
        {
            IsTrdRunning = false;
            if (HttpTrd != null && HttpTrd.IsAlive)
            {
                try
                {
                    HttpTrd.Abort();
                }
                catch
                {

                }
                finally
                {
                    HttpTrd = null;
                }
            }
        }

        /// <summary>
        /// Each pass blocks for a signal, takes the pending action, and dispatches it. An exception
        /// from one action is caught inside the loop, so the worker keeps running.
        /// </summary>
        private void Run()
        {
            try
            {

                while (IsTrdRunning)
                {
                    autoResetEvent.WaitOne();

                    HttpStatus curStatus;
                    // Reading and resetting inside one lock means a request stored after this
                    // point is kept for the next pass, which its own signal triggers.
                    lock (lockObj)
                    {
                        curStatus = CurStatus;
                        ClearCurrentSetting();
                    }

                    try
                    {
                        switch (curStatus)
                        {
                            case HttpStatus.Check:
                                checkBarCode();
 
                                break;
                            case HttpStatus.Send:
                                sendBarCode();
                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ee)
            {

            }
        }

    }
}
