using System;
using System.Windows.Forms;

/// <summary>
/// Starts the sketch program: the main window, with the sketch file named on the command line
/// open in it.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        log4net.Config.BasicConfigurator.Configure();
        Application.EnableVisualStyles();
        using (RibbonHostForm form = new RibbonHostForm())
        using (form.StartWebIntegration(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Nexus.IntegrationWeb.WebIntegration.ConfigurationFile)))
        {
            if (args.Length > 0)
            {
                form.Shown += (sender, e) => form.OpenFile(args[0]);
            }
            Application.Run(form);
        }
    }
}
