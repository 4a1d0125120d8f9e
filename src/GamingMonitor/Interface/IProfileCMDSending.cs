/*
 * Contract with one method that sends a single command object.
 */
using GamingMonitor.TabPage.Profile.Info;

namespace GamingMonitor.Interface {
    public interface IProfileCMDSending {
        void SendBehaviorCMD(BaseCmd cmd);
    }
}
