using System;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Starts the sketch program: the main window, with the sketch file named on the command line
/// open in it. Started by an integrator's program, with the integration's configuration on the
/// command line, it serves that program the integration API until the window closes.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        log4net.Config.BasicConfigurator.Configure();
        Application.EnableVisualStyles();
        Apex.Integration.Configuration integration = Apex.Integration.Configuration.FromArguments(args);
        string file = args.FirstOrDefault(a => integration == null || a != integration.Argument);
        using (RibbonHostForm form = new RibbonHostForm())
        using (form.StartWebIntegration(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Nexus.IntegrationWeb.WebIntegration.ConfigurationFile)))
        {
            if (file != null)
            {
                form.Shown += (sender, e) => form.OpenFile(file);
            }
            Apex.Integration.Server.SketchServer server = null;
            if (integration != null)
            {
                // Served once the window shows, with the named sketch open in it.
                form.Shown += (sender, e) => server = form.Publish(integration);
            }
            Application.Run(form);
            server?.OnClosed();
        }
    }
}
