/*
 * Appends timestamped text lines to a per-day log file under the shared application-data folder,
 * first ensuring the folder exists and starting the file afresh once it passes 5 MB.
 */
using System;
using System.IO;
using System.Text;

namespace UC_Dynamic
{
    public class Log
    {
        /// <summary>
        /// Built once when the class is first used, so the date in the file name stays fixed for
        /// the life of the process.
        /// </summary>
        private static string Log_FilePath = String.Format("{0}{1}\\{2}_{3}.txt", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"\PELRAVEL\One Dragon Center\Gaming_OSD\Log", "Gaming_OSD", DateTime.Now.ToString("yyyy_MM_dd"));

        public static void Print(string In_LogContent)
        {
            if (Directory.Exists(Log_FilePath) != true)
            {
                Directory.CreateDirectory(String.Format("{0}{1}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"\PELRAVEL\One Dragon Center\Gaming_OSD\Log"));
            }

            // Null or empty content writes nothing.
            if (!String.IsNullOrEmpty(In_LogContent))
            {
                try
                {
                    FileInfo TmpFileInfo = new FileInfo(Log_FilePath);

                    // 1024 * 1024 * 5 is 5,242,880 bytes; a larger file is deleted and the append
                    // below recreates it.
                    if (TmpFileInfo.Exists && (TmpFileInfo.Length > (1024 * 1024 * 5)))
                        TmpFileInfo.Delete();

                    using (StreamWriter sw = new StreamWriter(Log_FilePath, true, Encoding.UTF8))  
                    {
                        // Each line is the timestamp, six spaces, then the content.
                        sw.WriteLine(String.Format("{0}      {1}", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), In_LogContent));
                        sw.Flush();
                    }
                }
                catch
                {

                }
            }
        }
    }
}
