// Stand-in for the outside SecondScreenLibrary (window split engine), which is not to be had: the layout of
// a split window action as callers read it back (ActionInfo.ActionBound.ToString()).
namespace SecondScreenLibrary.SplitWindowAction
{
    /// <summary>
    /// Same layouts as BoundsType, in the same order, under the names callers switch on
    /// (TripleLeft = tripleWindow, QuintupleCenterFor27 = quintupleCenter, QuintupleCenterFor24 = quintupleCenter24).
    /// The callers never write this type's name; it is the stand-in's own.
    /// </summary>
    public enum ActionBoundType
    {
        Single,
        DualHorizontal,
        DualHorizontalLeft,
        DualVertical,
        TripleLeft,
        TripleRight,
        TripleTop,
        TripleBottom,
        TripleBalance,
        Quad,
        QuintupleCenterFor27,
        QuintupleCenterFor24,
    }
}
