using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Microsoft.CSharp;
using Renvozo.Turin.Agent;
using Xunit;

namespace Renvozo.Turin.Tests.Agent
{
    /// <summary>
    /// The DMS credentials box. Needs an X display (xvfb-run).
    /// </summary>
    [Collection("AgentForm")]
    public class DmsCredentialsTests
    {
        /// <summary>
        /// Submits the user name when given one, then prints the user name box. It runs as its own
        /// program because btnSubmit saves into the .config of the running executable, which in
        /// the test run is the SDK's test host.
        /// </summary>
        private const string Driver = @"
            using System.Windows.Forms;
            static class DmsDriver
            {
                [System.STAThread]
                static void Main(string[] args)
                {
                    var form = new Renvozo.Turin.Agent.AgentForm();
                    form.Show();
                    Application.DoEvents();
                    Control user = form.Controls.Find(""txtUserName"", true)[0];
                    if (args.Length > 0)
                    {
                        user.Text = args[0];
                        form.Controls.Find(""txtPassword"", true)[0].Text = ""secret"";
                        ((Button)form.Controls.Find(""btnSubmit"", true)[0]).PerformClick();
                    }
                    System.Console.Write(user.Text);
                    form.Close();
                }
            }";

        private static string RunDriver(string args)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "DmsDriver.exe " + args);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process driver = Process.Start(start))
            {
                string output = driver.StandardOutput.ReadToEnd();
                driver.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void SubmittedUserName_IsShownAtNextStart()
        {
            string agent = typeof(AgentForm).Assembly.Location;
            CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", agent }, "DmsDriver.exe");
            options.GenerateExecutable = true;
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options, Driver).Errors);
            // The tests' own settings (StoreUserName empty, the tests' DefaultPort) for the driver
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, "DmsDriver.exe.config", true);

            Assert.Equal("", RunDriver(""));
            RunDriver("alice");

            Assert.Equal("alice", RunDriver(""));
        }

        /// <summary>
        /// In diagnostic-log mode an empty password gives the credentials-empty message in the
        /// progress panel (the other mode shows it in a message box).
        /// </summary>
        [Fact]
        public void DiagnosticModeWithoutPassword_ShowsCredentialsEmpty()
        {
            string empty = new ResourceManager("Renvozo.Turin.Agent.Properties.TurinAgentRes", typeof(AgentForm).Assembly)
                .GetString("Message_Credentials_Empty");

            using (var form = new AgentForm())
            {
                form.Show();
                Application.DoEvents();
                ((CheckBox)form.Controls.Find("chkDiagnosticLog", true)[0]).Checked = true;
                ((Button)form.Controls.Find("btnSubmit", true)[0]).PerformClick();

                Assert.Equal(empty + "\n", form.progressBarForm.Controls["progressMsg"].Text);
                form.Close();
            }
        }
    }
}
