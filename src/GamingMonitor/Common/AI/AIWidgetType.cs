namespace GamingMonitor.Common.AI
{
    /// <summary>
    /// The panels of the AI page (AIPage.Control.MainPage.SwitchPage): face recognition, none, Smart RGB.
    /// </summary>
    public enum AIWidgetType
    {
        FaceRecognization,
        Null,
        SmartSensing
    }
}
