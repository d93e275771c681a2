/*
 * Checks the control's start and disposal: loading the theme from the settings file beside its
 * assembly, replacing a broken file with defaults, and releasing the worker and the theme's images
 * on Dispose.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DordeRa.Common;
using Xunit;
using ZenleNix;

namespace MelsatiaSkypeControl.Tests
{
    public class StartTests : Host
    {
        static readonly string Folder = Path.GetDirectoryName(typeof(ZenleNix.MelsatiaSkypeControl).Assembly.Location);
        static readonly string SettingsFile = Path.Combine(Folder, ZMSkypeImages.FileName);

        [Fact]
        public void StartLoadsTheThemeAttachesAndEnablesTheButtons()
        {
            // The settings file is saved first and restored in finally, so a failing assert still
            // leaves it as it was.
            string Saved = File.ReadAllText(SettingsFile);
            try
            {
                ZMSkypeImages Theme = ZMSkypeImages.DeserializeObject(Folder);
                Theme.HeaderColor = new ZMColor(System.Drawing.Color.FromArgb(10, 20, 30));
                Theme.BackgroundColor = new ZMColor(System.Drawing.Color.FromArgb(40, 50, 60));
                ZMSkypeImages.SerializeObject(Folder, Theme);
                Start();
                Assert.Equal("Attached to Skype", Status.Panels[1].Text);
                Assert.Equal(System.Drawing.Color.FromArgb(10, 20, 30), Field<LabelGradient>("lblUsers").GradientColorOne);
                Assert.Equal(System.Drawing.Color.FromArgb(40, 50, 60), Find<Panel>("panelToolbar").BackColor);
                Assert.True(Find<Button>("btnSearch").Enabled && Find<Button>("btnConference").Enabled && Status.Enabled);
                // No contact is selected after Start, so chat stays disabled while search and
                // conference are enabled.
                Assert.False(Find<Button>("btnChat").Enabled);
            }
            finally
            {
                File.WriteAllText(SettingsFile, Saved);
            }
        }

        [Fact]
        public void ABrokenSettingsFileIsWrittenAnewWithTheDefaults()
        {
            // Text that does not parse as the settings makes the control write defaults: 27 images
            // and a header colour of 132, 192, 252, which the dial label's gradient also uses.
            File.WriteAllText(SettingsFile, "<not the settings");
            Start();
            ZMSkypeImages Theme = ZMSkypeImages.DeserializeObject(Folder);
            Assert.Equal(27, Theme.arrOfImages.Length);
            Assert.Equal(System.Drawing.Color.FromArgb(132, 192, 252), Theme.HeaderColor.toColor());
            Assert.Equal(Theme.HeaderColor.toColor(), Field<LabelGradient>("lblDial").GradientColorTwo);
        }

        [Fact]
        public void DisposeStopsTheWorkerAndUnloadsTheTheme()
        {
            Start();
            Control.Dispose();
            // The worker field is polled with WaitFor before the theme is checked.
            WaitFor(() => Field<object>("m_objSkype") == null);
            // The theme handler is a private singleton, reached by reflection to see that its
            // images were dropped.
            object Handler = typeof(ImagesHandler).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ZMSkypeImages Theme = (ZMSkypeImages)typeof(ImagesHandler).GetField("images", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Handler);
            Assert.Null(Theme.arrOfImages);
        }
    }
}
