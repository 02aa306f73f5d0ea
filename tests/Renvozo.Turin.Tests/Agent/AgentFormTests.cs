using System.Resources;
using System.Windows.Forms;
using Renvozo.Turin.Agent;
using Xunit;

namespace Renvozo.Turin.Tests.Agent
{
    [Collection("AgentForm")]
    public class AgentFormTests
    {
        /// <summary>
        /// Without a transmitter the port scan finds nothing: Load shows the not-connected status
        /// and disables the upload button. Needs an X display (xvfb-run).
        /// </summary>
        [Fact]
        public void Load_WithoutTransmitter_ShowsNotConnected()
        {
            string notConnected = new ResourceManager("Renvozo.Turin.Agent.Properties.TurinAgentRes", typeof(AgentForm).Assembly)
                .GetString("Message_Not_Connected");

            using (var form = new AgentForm())
            {
                form.Show();
                Application.DoEvents();

                Assert.Equal(notConnected + "\n", form.progressBarForm.Controls["progressMsg"].Text);
                Assert.False(form.Controls.Find("btnDiagnosticlog", true)[0].Enabled);
                form.Close();
            }
        }
    }
}
