using System.IO;
using System.Reflection;
using Microsoft.Win32.TaskScheduler;

namespace GamingMonitor.SettingPage.TaskScheduler
{
    /// <summary>
    /// "Start with Windows": a Windows scheduled task that starts the program with -autostart when
    /// a user logs on.
    /// </summary>
    public class Unit
    {
        public static string TaskName = "Gaming OSD";

        /// <summary>
        /// Switches the existing task on or off; false when there is no such task.
        /// </summary>
        public static bool UpdateTaskEnabled(bool enabled)
        {
            using (TaskService service = new TaskService())
            {
                Task task = service.GetTask(TaskName);
                if (task == null)
                {
                    return false;
                }
                task.Enabled = enabled;
                return true;
            }
        }

        public static void CreateScheduleTask(bool enabled)
        {
            string program = Assembly.GetExecutingAssembly().Location;
            using (TaskService service = new TaskService())
            {
                TaskDefinition definition = service.NewTask();
                definition.RegistrationInfo.Description = "Starts Gaming OSD when a user logs on.";
                definition.Principal.RunLevel = TaskRunLevel.Highest;
                definition.Triggers.Add(new LogonTrigger());
                definition.Actions.Add(new ExecAction(program, "-autostart", Path.GetDirectoryName(program)));
                definition.Settings.DisallowStartIfOnBatteries = false;
                definition.Settings.StopIfGoingOnBatteries = false;
                definition.Settings.Enabled = enabled;
                service.RootFolder.RegisterTaskDefinition(TaskName, definition);
            }
        }
    }
}
