/*
 * Two MonitorBaseBounds subclasses that widen the layout set for particular monitor models. Each
 * keeps a SupportBounds list with the two quintuple-center types. Each overrides GetBoundTypeList
 * to return the ten inherited base names followed by those two, giving twelve strings.
 * BoundTypeCoordinator picks one of these classes by model key.
 */
using System.Collections.Generic;

namespace GamingMonitor.Features.SplitWindow.MonitorBounds
{
    class MAG321CQR : MonitorBaseBounds
    {
        /// <summary>
        /// Extra layouts offered only by this model, appended after the base list.
        /// </summary>
        private List<SecondScreenLibrary.BoundsType> SupportBounds = new List<SecondScreenLibrary.BoundsType>()
        {
           SecondScreenLibrary.BoundsType.quintupleCenter24,
           SecondScreenLibrary.BoundsType.quintupleCenter
        };

        public override List<string> GetBoundTypeList()
        {
            List<string> ret = new List<string>();
            // Base types come first, so a coordinator switching from the base set only has to
            // append the two extras.
            foreach (SecondScreenLibrary.BoundsType bond in BoundTypeList)
            {
                ret.Add(bond.ToString());
            }

            foreach (SecondScreenLibrary.BoundsType bond in SupportBounds)
            {
                ret.Add(bond.ToString());
            }

            return ret;
        }
    }

    class MPG341CQR : MonitorBaseBounds
    {
        private List<SecondScreenLibrary.BoundsType> SupportBounds = new List<SecondScreenLibrary.BoundsType>()
        {
           SecondScreenLibrary.BoundsType.quintupleCenter24,
           SecondScreenLibrary.BoundsType.quintupleCenter
        };

        public override List<string> GetBoundTypeList()
        {
            List<string> ret = new List<string>();
            foreach (SecondScreenLibrary.BoundsType bond in BoundTypeList)
            {
                ret.Add(bond.ToString());
            }

            foreach (SecondScreenLibrary.BoundsType bond in SupportBounds)
            {
                ret.Add(bond.ToString());
            }

            return ret;
        }
    }
}
