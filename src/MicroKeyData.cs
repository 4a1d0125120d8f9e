using System.Windows.Controls;
using System.Windows;

/// <summary>
/// Holds one key's assigned function and a text value that goes with it; the value starts empty
/// rather than null.
/// </summary>
public class MicroKeyData
{
    /// <summary>
    /// 按鍵功能
    /// </summary>
    public GamingMonitor.MicroKeyUnit.FuncActive KeyAct;
    /// <summary>
    /// 按鍵功能
    /// </summary>
    public string KeyActValue = string.Empty;
}
