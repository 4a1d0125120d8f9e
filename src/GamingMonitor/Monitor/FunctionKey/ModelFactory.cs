/*
 * Answers per-model questions about function keys from fixed static lists: whether a model
 * supports the one-key feature, whether it has only a single function key, and which BaseFunction
 * subclass describes its actions. All three methods are static and read only static data, so no
 * setup or call order is needed. Every model in the one-key list maps to a BaseFunction subclass
 * in GetModelFunctionList. Any other model gets the plain base class.
 */
using System.Collections.Generic;
using MonitorControlLibrary;
using GamingMonitor.Monitor.FunctionKey.Model;


namespace GamingMonitor.Monitor.FunctionKey
{
    public class ModelFactory
    {
        /// <summary>
        /// 支援OneKey產品
        /// </summary>
        static List<MonitorControlLibrary.MonitorFactory.ModelType> supportOneKeyList = new List<MonitorControlLibrary.MonitorFactory.ModelType>
        {
            MonitorControlLibrary.MonitorFactory.ModelType.MAG271QRDEF,MonitorControlLibrary.MonitorFactory.ModelType.MAG271QRDEF2,
            MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQR,MonitorControlLibrary.MonitorFactory.ModelType.MAG272CQR,
            MonitorControlLibrary.MonitorFactory.ModelType.MPG341CQRDEFV2,MonitorControlLibrary.MonitorFactory.ModelType.MAG271CQR,
            MonitorControlLibrary.MonitorFactory.ModelType.MAG272QRDEF, MonitorControlLibrary.MonitorFactory.ModelType.MAG341CQRV3,
            MonitorControlLibrary.MonitorFactory.ModelType.MAG341CQV3,MonitorControlLibrary.MonitorFactory.ModelType.MAG321CURV,
            MonitorControlLibrary.MonitorFactory.ModelType.MAG341CQV2,MonitorControlLibrary.MonitorFactory.ModelType.MAG341CQ,
            MonitorControlLibrary.MonitorFactory.ModelType.MAG272C,MonitorControlLibrary.MonitorFactory.ModelType.MAG342CQR,
            MonitorControlLibrary.MonitorFactory.ModelType.MAG272CQRDEF, MonitorControlLibrary.MonitorFactory.ModelType.MAG271CQRV2,
            MonitorControlLibrary.MonitorFactory.ModelType.MAG271QXDEF, MonitorControlLibrary.MonitorFactory.ModelType.MPG271CR_SA
        };
        /// <summary>
        /// 僅支援一個功能鍵
        /// </summary>
        static List<MonitorControlLibrary.MonitorFactory.ModelType> supportOneFunKeyList = new List<MonitorControlLibrary.MonitorFactory.ModelType>
        {
            MonitorControlLibrary.MonitorFactory.ModelType.MAG271QRDEF,
            MonitorControlLibrary.MonitorFactory.ModelType.MAG271QRDEF2,
        };
        /// <summary>
        /// Scans the two-entry list one item at a time. A match on either entry returns true, and
        /// any other model returns false.
        /// </summary>
        public static bool IsOneFunKey(MonitorFactory.ModelType model)
        {
            foreach (var item in supportOneFunKeyList)
            {
                if (item == model)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Scans the eighteen one-key models in the same way. Both single-key models are in this
        /// list too, so whenever IsOneFunKey returns true, this also returns true.
        /// </summary>
        public static bool IsSupportOneKey(MonitorFactory.ModelType model)
        {
            foreach (var item in supportOneKeyList)
            {
                if(item == model)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Builds a new object on every call, so two callers never share one instance's
        /// FunctionList.
        /// </summary>
        public static BaseFunction GetModelFunctionList(MonitorFactory.ModelType model)
        {
            switch (model)
            {
                // Both variants get the twelve-action list.
                case MonitorFactory.ModelType.MPG341CQR:
                case MonitorFactory.ModelType.MPG341CQRDEFV2:
                    return new MPG341CQR();

                // These are exactly the two models IsOneFunKey accepts, and they get a list
                // holding only Foreground.
                case MonitorFactory.ModelType.MAG271QRDEF:
                case MonitorFactory.ModelType.MAG271QRDEF2:
                    return new MAG271R();

                // These fourteen labels are the rest of the one-key list. Each gets the seven base
                // actions plus NightVision, eight in all.
                case MonitorFactory.ModelType.MAG341CQ:
                case MonitorFactory.ModelType.MAG272C:
                case MonitorFactory.ModelType.MAG341CQV2:
                case MonitorFactory.ModelType.MAG321CURV:
                case MonitorFactory.ModelType.MAG341CQV3:
                case MonitorFactory.ModelType.MAG272CQR:
                case MonitorFactory.ModelType.MAG272QRDEF:
                case MonitorFactory.ModelType.MAG341CQRV3:
                case MonitorFactory.ModelType.MAG271CQR:
                case MonitorFactory.ModelType.MAG342CQR:
                case MonitorFactory.ModelType.MAG272CQRDEF:
                case MonitorFactory.ModelType.MAG271CQRV2:
                case MonitorFactory.ModelType.MAG271QXDEF:
                case MonitorFactory.ModelType.MPG271CR_SA:
                    return new MAG272C();

                // Any model not named above, including every model IsSupportOneKey rejects, gets
                // the seven-action base list rather than null.
                default:
                    return new BaseFunction();
            }
        }
    }
}
