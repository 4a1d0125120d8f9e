/*
 * Contract that turns a new command value into a command rule, given the related command, profile,
 * model type and version.
 */
using GamingMonitor.TabPage.Control.OSDBehavior;
using GamingMonitor.TabPage.Profile;
using MonitorControlLibrary;
using GamingMonitor.TabPage.Control;
using static MonitorControlLibrary.MonitorFactory;
namespace GamingMonitor.Interface {
    public interface IBehaviorChanged {
        BaseCmdRule ChangeValue(int CmdValue, CommandType relatedCmd, ProfileInfo profile, ModelType model, int version);
    }
}
