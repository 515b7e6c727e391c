using System.Drawing;
using System.Windows.Forms;
using KaoriYa.Migemo;
using Xunit;

namespace MigemizeWindows.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartAsksForTheMigemoFolderThenRegistersTheThreeHotkeys()
        {
            var main = Host.Start();

            Assert.True(Host.AskedForMigemoFolder);
            Assert.Equal(Host.MigemoFolder, Properties.Settings.Default.MigemoPath);
            Assert.True(Migemo.IsEnable());
            var handle = Host.Ui(() => main.Handle);
            Assert.Equal(handle, Host.HotKeyWindow(Keys.Alt | Keys.L));
            Assert.Equal(handle, Host.HotKeyWindow(Keys.Alt | Keys.K));
            Assert.Equal(handle, Host.HotKeyWindow(Keys.Alt | Keys.T));
        }

        [Fact]
        public void FirstStartSavesTheDefaultColours()
        {
            Host.Start();

            Assert.True(Host.AskedForMigemoFolder);
            Properties.Settings.Default.Reload();
            Assert.Equal(Color.FromArgb(220, 50, 47).ToArgb(), Properties.Settings.Default.FormStrongFontColor.ToArgb());
        }
    }

    public class ExitTests
    {
        [Fact]
        public void ExitHidesTheTrayIconAndEndsTheProgram()
        {
            var main = Host.Start();
            var notifyIcon = Host.GetField<NotifyIcon>(main, "notifyIcon");

            Host.Ui(() => Host.Call(main, "exitToolStripMenuItem_Click", null, System.EventArgs.Empty));

            Assert.True(Host.Ended(10000));
            Assert.False(notifyIcon.Visible);
        }
    }
}
