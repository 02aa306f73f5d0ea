using System.Reflection;
using System.Windows.Forms;
using Renvozo.Turin.Agent;
using Xunit;

namespace Renvozo.Turin.Tests.Agent
{
    /// <summary>
    /// The notify icon's menu, clicked the way a click would (no system tray under Xvfb).
    /// </summary>
    [Collection("AgentForm")]
    public class TrayMenuTests
    {
        [Fact]
        public void Open_ShowsTheWindow_Exit_ClosesIt()
        {
            using (var form = new AgentForm())
            {
                form.Show();
                Application.DoEvents();
                ContextMenuStrip menu = (ContextMenuStrip)typeof(AgentForm)
                    .GetField("contextMenuNotifyIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // What minimizing does (AgentForm_Resize); Mono recreates the window and raises Load again
                form.ShowInTaskbar = false;

                ((ToolStripMenuItem)menu.Items["menuItemSettings"]).PerformClick();
                Assert.True(form.Visible);
                Assert.True(form.ShowInTaskbar);
                Assert.Equal(FormWindowState.Normal, form.WindowState);

                ((ToolStripMenuItem)menu.Items["menuItemClose"]).PerformClick();
                Assert.True(form.IsDisposed);
            }
        }
    }
}
