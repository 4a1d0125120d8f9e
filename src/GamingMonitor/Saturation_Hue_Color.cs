namespace GamingMonitor
{
    /// <summary>
    /// One saturation or hue setting of the creator profile, one 0-100 value per channel. The
    /// monitor takes R, G, B (and C, M, Y) packed as R*1000000 + G*1000 + B.
    /// </summary>
    public class Saturation_Hue_Color
    {
        public int Color_R { get; set; }
        public int Color_G { get; set; }
        public int Color_B { get; set; }
        public int Color_C { get; set; }
        public int Color_M { get; set; }
        public int Color_Y { get; set; }
    }
}
