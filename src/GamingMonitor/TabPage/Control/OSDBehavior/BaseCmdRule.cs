/*
 * Pairs a target command state with a flag, which the constructor stores from forceChange and
 * exposes as ValueChanged; neither can be replaced after construction.
 */
namespace GamingMonitor.TabPage.Control.OSDBehavior
{
    using GamingMonitor.TabPage.Profile.Info;

    public class BaseCmdRule
    {
        private BaseCmd cmdStatus;
        private bool valueChanged;

        public BaseCmd CmdStatus
        {
            get { return cmdStatus; }
        }

        public bool ValueChanged
        {
            get { return valueChanged; }
        }

        public BaseCmdRule(BaseCmd _cmdStatus, bool forceChange)
        {
            cmdStatus = _cmdStatus;
            valueChanged = forceChange;
        }
    }
}
