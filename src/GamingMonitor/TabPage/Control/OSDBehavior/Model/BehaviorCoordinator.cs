/*
 * Picks the behavior object for a monitor model: newInstance switches on the ModelType code and
 * returns the matching model class as an IBehavior, giving callers one entry point for dependency
 * rules. Several codes map to the same class.
 */
using GamingMonitor.Interface;
using static MonitorControlLibrary.MonitorFactory;

namespace GamingMonitor.TabPage.Control.OSDBehavior.Model {
    public class BehaviorCoordinator {
        /// <summary>
        /// Each call constructs a new object and nothing is cached, so callers wanting one shared
        /// instance must keep the result.
        /// </summary>
        public static IBehavior newInstance(ModelType model) {
            switch (model) {
                case ModelType.M4460:
                    return new MPG27C();
                case ModelType.M4467:
                    return new MPG27CQ();
                case ModelType.M4513:
                    return new MPG27CQ2();
                // Two codes share MAG271CQR; M4898 and M5248 likewise share MAG270CR below.
                case ModelType.M4466:
                case ModelType.BG62103:
                    return new MAG271CQR();
                case ModelType.M4389:
                    return new MAG321CQR();
                case ModelType.M3677:
                    return new MAG241C();
                case ModelType.M3636:
                    return new MAG241CR();
                case ModelType.M3633:
                    return new MAG271C();
                case ModelType.M3632:
                    return new MAG271CR();
                case ModelType.M3911:
                    return new MAG271R();
                case ModelType.M2801:
                    return new MAG321CUR();
                case ModelType.M3527:
                    return new MAG271V();
                case ModelType.M4231:
                    return new MAG322CQR();
                case ModelType.M4596:
                    return new MPG341CQR();
                // All 18 codes in this group share the MAG272C behavior.
                case ModelType.M5335:
                case ModelType.M5438:
                case ModelType.M5012:
                case ModelType.M4646:
                case ModelType.M4836:
                case ModelType.M5548:
                case ModelType.M5466:
                case ModelType.M5032:
                case ModelType.M5070:
                case ModelType.M5469:
                case ModelType.M5208:
                case ModelType.M5079:
                case ModelType.M5056:
                case ModelType.M4888:
                case ModelType.M5182:
                case ModelType.BG76913:
                case ModelType.M3959:
                case ModelType.M3996:
                    return new MAG272C();

                case ModelType.M5245:
                    return new MAG251RX();
                case ModelType.M5165:
                    return new MPG341CQRV();
                case ModelType.M4898:
                case ModelType.M5248:
                    return new MAG270CR();
                // Any unlisted code gets a NonType object, so the result is never null.
                default:
                    return new MonitorType.NonType();
            }
        }
    }
}
