/*
 * Holds the layout types every monitor supports and returns their names as strings for the
 * bound-type list; subclasses add model-specific types on top of BoundTypeList.
 */
using System.Collections.Generic;


namespace GamingMonitor.Features.SplitWindow.MonitorBounds
{
    class MonitorBaseBounds
    {
        /// <summary>
        /// Builds a new list on each call, so callers can change it freely; names come from the
        /// enum's ToString, in list order.
        /// </summary>
        public virtual List<string> GetBoundTypeList()
        {
            List<string> ret = new List<string>();

            foreach(SecondScreenLibrary.BoundsType bond in BoundTypeList)
            {
                ret.Add(bond.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Protected so subclasses can reuse these ten entries ahead of their own.
        /// </summary>
        protected List<SecondScreenLibrary.BoundsType> BoundTypeList = new List<SecondScreenLibrary.BoundsType>()
        {
            SecondScreenLibrary.BoundsType.singleWindow,
            SecondScreenLibrary.BoundsType.dualWindowHorizontal,
            SecondScreenLibrary.BoundsType.dualWindowHorizontalLeft,
            SecondScreenLibrary.BoundsType.dualWindowVertical,
            SecondScreenLibrary.BoundsType.tripleWindow,
            SecondScreenLibrary.BoundsType.tripleWindowRight,
            SecondScreenLibrary.BoundsType.tripleWindowTop,
            SecondScreenLibrary.BoundsType.tripleWindowBottom,
            SecondScreenLibrary.BoundsType.tripleWindowBalance,
            SecondScreenLibrary.BoundsType.quad,
        };
    }

}
