using GamingMonitor.Monitor.IconOnScreen;
using MonitorControlLibrary;
using Xunit;
using static MonitorControlLibrary.MonitorFactory;

namespace UC_Gaming_OSD.Tests
{
    public class IconPositionTests
    {
        [Fact]
        public void AModelsOverlaysStartWithTheCrosshairCentredOnItsPanel()
        {
            var list = IconPositionFactory.GetIconPositionList(ModelType.MPG341CQR);

            Assert.Equal(new[] { CommandType.ScreenAssistance, CommandType.AlarmClock, CommandType.RefreshRate },
                list.ConvertAll(p => p.CmdType).ToArray());
            // The first entry is the crosshair, and its X differs per model: 1672 here, 908 on
            // MAG272CQR.
            Assert.Equal(1672, list[0].PosX);
            Assert.Equal(675, list[0].PosY);
            Assert.Equal(908, IconPositionFactory.GetIconPositionList(ModelType.MAG272CQR)[0].PosX);
        }

        [Fact]
        public void SupportNeedsAListedModelAndItsMinimumOsdVersion()
        {
            // AlarmClock on this model needs OSD version 9, so 8 is refused.
            Assert.False(IconPositionFactory.IsCommandSupported(ModelType.MPG341CQR, CommandType.AlarmClock, 8));
            Assert.True(IconPositionFactory.IsCommandSupported(ModelType.MPG341CQR, CommandType.AlarmClock, 9));
            // Brightness is not an overlay command, so it is refused at any version.
            Assert.False(IconPositionFactory.IsCommandSupported(ModelType.MPG341CQR, CommandType.Brightness, 9));
            // A model without overlays is refused at every version, and its lists are null rather
            // than empty.
            Assert.False(IconPositionFactory.IsSupported(ModelType.G27U_DC, 99));
            Assert.Null(IconPositionFactory.GetIconPositionList(ModelType.G27U_DC));
            Assert.Null(IconPositionFactory.GetPosMaximumList(ModelType.G27U_DC));
        }
    }
}
