// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: the layouts
// ("bounds types") a monitor's working area can be split into, and the rectangle of each pane.
using System.Drawing;

namespace SecondScreenLibrary
{
    /// <summary>
    /// Screen layouts. The names are what callers put into WindowListViewModel.BoundsTypeList (via ToString)
    /// and look up in their image tables. The order pairs each member with SplitWindowAction.ActionBoundType.
    /// </summary>
    public enum BoundsType
    {
        singleWindow,
        dualWindowHorizontal,
        dualWindowHorizontalLeft,
        dualWindowVertical,
        tripleWindow,
        tripleWindowRight,
        tripleWindowTop,
        tripleWindowBottom,
        tripleWindowBalance,
        quad,
        quintupleCenter,
        quintupleCenter24,
    }

    /// <summary>
    /// Pane rectangles of a layout inside an area, in pane order (the order the callers number their
    /// window icons: left before right, top before bottom, column by column for the five-pane layouts).
    /// </summary>
    internal static class BoundsLayout
    {
        internal static Rectangle[] GetRegions(BoundsType type, Rectangle a)
        {
            int x = a.X, y = a.Y, w = a.Width, h = a.Height;
            int w2 = w / 2, h2 = h / 2, w3 = w / 3, w4 = w / 4;
            switch (type)
            {
                case BoundsType.dualWindowHorizontal:
                    return new[] { R(x, y, w2, h), R(x + w2, y, w - w2, h) };
                case BoundsType.dualWindowHorizontalLeft: // wide left pane (two thirds), narrow right pane
                    return new[] { R(x, y, w - w3, h), R(x + w - w3, y, w3, h) };
                case BoundsType.dualWindowVertical:
                    return new[] { R(x, y, w, h2), R(x, y + h2, w, h - h2) };
                case BoundsType.tripleWindow: // full-height left half, right half split
                    return new[] { R(x, y, w2, h), R(x + w2, y, w - w2, h2), R(x + w2, y + h2, w - w2, h - h2) };
                case BoundsType.tripleWindowRight: // left half split, full-height right half
                    return new[] { R(x, y, w2, h2), R(x, y + h2, w2, h - h2), R(x + w2, y, w - w2, h) };
                case BoundsType.tripleWindowTop: // full-width top half, bottom half split
                    return new[] { R(x, y, w, h2), R(x, y + h2, w2, h - h2), R(x + w2, y + h2, w - w2, h - h2) };
                case BoundsType.tripleWindowBottom: // top half split, full-width bottom half
                    return new[] { R(x, y, w2, h2), R(x + w2, y, w - w2, h2), R(x, y + h2, w, h - h2) };
                case BoundsType.tripleWindowBalance: // three equal columns
                    return new[] { R(x, y, w3, h), R(x + w3, y, w3, h), R(x + 2 * w3, y, w - 2 * w3, h) };
                case BoundsType.quad:
                    return new[] { R(x, y, w2, h2), R(x + w2, y, w - w2, h2), R(x, y + h2, w2, h - h2), R(x + w2, y + h2, w - w2, h - h2) };
                case BoundsType.quintupleCenter: // quarter columns split, centre half full height
                    return Quintuple(x, y, w, h, w4);
                case BoundsType.quintupleCenter24: // third columns split, centre third full height
                    return Quintuple(x, y, w, h, w3);
                default:
                    return new[] { a };
            }
        }

        static Rectangle[] Quintuple(int x, int y, int w, int h, int side)
        {
            int h2 = h / 2, right = x + w - side;
            return new[]
            {
                R(x, y, side, h2), R(x, y + h2, side, h - h2),
                R(x + side, y, w - 2 * side, h),
                R(right, y, side, h2), R(right, y + h2, side, h - h2),
            };
        }

        static Rectangle R(int x, int y, int w, int h)
        {
            return new Rectangle(x, y, w, h);
        }
    }
}
