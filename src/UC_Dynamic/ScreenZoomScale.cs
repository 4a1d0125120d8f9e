namespace UC_Dynamic
{
    /// <summary>
    /// Screen size values of the creator screen-size list; 1:1 is the fourth entry (Auto, 4:3,
    /// 16:9, 1:1).
    /// </summary>
    public enum ScreenZoomScale
    {
        _11 = 3
    }
}
