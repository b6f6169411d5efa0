/*
 * Main window that hosts the sketch canvas, builds its menu of file, edit, view and tool commands,
 * and reports every document change to a shared event sink. ShowDocument is the one path by which
 * a sketch becomes current: it rebinds change notifications, tells the sink about the close and
 * the load, and rebuilds the section and floor menus from the layer names. Saving writes edited
 * CAD lines back before the file is written, and the alignment tool is torn down whenever the
 * document changes. The Caption, Minimum, Maximum, Step and Offset properties raise ValueChanged
 * only on a real change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Apex.CAD.SceneGraph;
using Apex.Integration.Server;
using log4net;
using Nexus.IntegrationWeb;
using Nexus.Portal;
using Nexus.Properties;
using SylaTo;

/// <summary>
/// The main window: a menu with the ribbon's commands, the sketch canvas and a status bar.
/// </summary>
internal partial class RibbonHostForm
{
    /// <summary>
    /// One logger shared by all instances, used for open, save and integration errors.
    /// </summary>
    internal static readonly ILog Log = LogManager.GetLogger(typeof(RibbonHostForm));

    private EventHandler handler01;

    private EventHandler handler02;

    private EventHandler handler03;

    private EventHandler handler04;

    private EventHandler handler05;

    private EventHandler handler06;

    private EventHandler handler07;

    private EventHandler handler08;

    private EventHandler handler09;

    private EventHandler handler10;

    private EventHandler handler11;

    private EventHandler handler12;

    private EventHandler handler13;

    private EventHandler handler14;

    private EventHandler handler15;

    private EventHandler handler16;

    private EventHandler handler17;

    private EventHandler handler18;

    private EventHandler handler19;

    private EventHandler handler20;

    private EventHandler handler21;

    private EventHandler handler22;

    private EventHandler handler23;

    private EventHandler handler24;

    private EventHandler handler25;

    private EventHandler handler26;

    private EventHandler handler27;

    private EventHandler handler28;

    private EventHandler handler29;

    private readonly ToolHost host = new ToolHost();

    private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();

    private readonly ToolStripMenuItem sectionsMenu = new ToolStripMenuItem("&Sections");

    private readonly ToolStripMenuItem floorsMenu = new ToolStripMenuItem("&Floors");

    private readonly ToolStripMenuItem alignItem = new ToolStripMenuItem("&Align");

    /// <summary>
    /// The same sink is handed to the web integration, so what it queues comes from this window's
    /// document events.
    /// </summary>
    private readonly SketchEventSink events = new SketchEventSink();

    /// <summary>
    /// Rebuilt by ShowDocument for each document shown.
    /// </summary>
    private LayerVisibility layers;

    /// <summary>
    /// Both are set only while the alignment tool is on, and SetAlignment clears them when it goes
    /// off.
    /// </summary>
    private AlignmentOverlay overlay;

    private AlignmentOverlay.AlignmentTool alignTool;

    private string caption = "";

    private int minimum;

    private int maximum = 100;

    private int step = 1;

    private int offset;

    public RibbonHostForm()
    {
        Text = "Sketch";
        ClientSize = new Size(1000, 700);
        MenuStrip menu = new MenuStrip();
        // Save passes the current file name; a new sketch has none, so SaveDocument then falls
        // back to the Save As dialog.
        menu.Items.Add(DropDown("&File",
            Command("&New", Keys.Control | Keys.N, () => ShowDocument(SketchDocument.New())),
            Command("&Open...", Keys.Control | Keys.O, OpenWithDialog),
            Command("&Save", Keys.Control | Keys.S, () => SaveDocument(host.Document.FileName)),
            Command("Save &As...", Keys.None, () => SaveDocument(null)),
            Command("E&xit", Keys.None, Close)));
        // Undo and redo are only tried when the document says one is available, so otherwise the
        // shortcuts do nothing.
        menu.Items.Add(DropDown("&Edit",
            Command("&Undo", Keys.Control | Keys.Z, () => { if (host.Document.CanUndo()) host.Document.Undo(); }),
            Command("&Redo", Keys.Control | Keys.Y, () => { if (host.Document.CanRedo()) host.Document.Redo(); })));
        // Checks are refreshed each time a menu opens, because undo or redo can change visibility
        // without a click on the item.
        sectionsMenu.DropDownOpening += (s, e) => ShowChecks(sectionsMenu, SectionVisible);
        floorsMenu.DropDownOpening += (s, e) => ShowChecks(floorsMenu, FloorVisible);
        menu.Items.Add(DropDown("&View", sectionsMenu, floorsMenu));
        // With CheckOnClick the tick has already flipped when Click runs, so SetAlignment receives
        // the new state.
        alignItem.CheckOnClick = true;
        alignItem.Click += (s, e) => SetAlignment(alignItem.Checked);
        menu.Items.Add(DropDown("&Tools", alignItem, Command("&Upload Text Library", Keys.None, UploadTextLibraryToPortal)));
        // A fixed height, so the canvas keeps its size whether or not a status is shown.
        StatusStrip status = new StatusStrip { AutoSize = false };
        status.Items.Add(statusLabel);
        host.StatusChanged += (s, e) => statusLabel.Text = host.Status;
        // Order matters for docking: WinForms docks the last added control first, so the menu
        // takes the top, the status strip the bottom, and the view fills what is left.
        host.View.Dock = DockStyle.Fill;
        Controls.Add(host.View);
        Controls.Add(status);
        Controls.Add(menu);
        MainMenuStrip = menu;
        // Starts with an empty sketch, so host.Document is set before any menu command can run.
        ShowDocument(SketchDocument.New());
        FormClosed += (s, e) => events.OnClosed();
    }

    internal ToolHost Host
    {
        get { return host; }
    }

    /// <summary>
    /// The sink told what happens to the open sketch.
    /// </summary>
    internal ISketchSink Events
    {
        get { return events; }
    }

    private static ToolStripMenuItem DropDown(string text, params ToolStripItem[] items)
    {
        ToolStripMenuItem item = new ToolStripMenuItem(text);
        item.DropDownItems.AddRange(items);
        return item;
    }

    private static ToolStripMenuItem Command(string text, Keys keys, Action action)
    {
        // Keys.None leaves the item without a shortcut.
        ToolStripMenuItem item = new ToolStripMenuItem(text, null, (s, e) => action());
        item.ShortcutKeys = keys;
        return item;
    }

    /// <summary>
    /// Opens a sketch file; a file that cannot be read is reported and the open sketch stays.
    /// </summary>
    public void OpenFile(string path)
    {
        try
        {
            // The current sketch is only replaced after Load succeeds; exception types other than
            // the three below are not caught and reach the caller.
            ShowDocument(SketchDocument.Load(path));
        }
        catch (Exception e) when (e is InvalidFormatException || e is IOException || e is UnauthorizedAccessException)
        {
            Log.Error("Error opening " + path, e);
            MessageBox.Show(this, "The sketch could not be opened.\n\n" + e.Message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    private void OpenWithDialog()
    {
        using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Sketch files (*.sketch)|*.sketch|All files (*.*)|*.*" })
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                OpenFile(dialog.FileName);
            }
        }
    }

    /// <summary>
    /// Starts serving the open sketch to web pages, as the configuration file says; a service
    /// that cannot start is logged and the program goes on without it.
    /// </summary>
    public IDisposable StartWebIntegration(string configurationPath)
    {
        try
        {
            // The integration gets a function instead of the document, so it always sees whichever
            // sketch is open at the time; a null return means no integration is running.
            return new WebIntegration(WebIntegration.LoadConfiguration(configurationPath), () => host.Document, events);
        }
        catch (Exception e)
        {
            Log.Error("The web integration could not start", e);
            return null;
        }
    }

    /// <summary>
    /// Serves the integration API to an integrator's program on the loopback port that the
    /// configuration names; before the window closes, the integrator's sink is asked.
    /// </summary>
    internal SketchServer Publish(Apex.Integration.Configuration configuration)
    {
        SketchServer server = SketchServer.Publish(configuration, new SketchClient(this), this);
        // Closing is cancelled when the server's OnClosing returns false.
        FormClosing += (s, e) => e.Cancel = !server.OnClosing();
        return server;
    }

    internal void ShowDocument(SketchDocument document)
    {
        // The alignment overlay holds the old page's vertices, so it is switched off before the
        // document changes.
        SetAlignment(false);
        if (host.Document != null)
        {
            // Unhooking the old document keeps its later changes from being reported as edits of
            // the new one.
            host.Document.Changed -= OnDocumentChanged;
            events.OnClosed();
        }
        host.Open(document);
        document.Changed += OnDocumentChanged;
        // Document is set before OnLoaded, so the load message carries the new sketch's snapshot.
        events.Document = document;
        events.OnLoaded();
        layers = new LayerVisibility(document);
        // Each layer name yields one section number but possibly several floor numbers.
        FillLayerMenu(sectionsMenu, k => new[] { k.Section() }, layers.SectionVisibility().Length, SectionVisible, (n, v) => layers.SetSectionVisible(n, v), c => layers.SectionCount = c);
        FillLayerMenu(floorsMenu, k => k.Floors(), layers.FloorVisibility().Length, FloorVisible, (n, v) => layers.SetFloorVisible(n, v), c => layers.FloorCount = c);
        Text = "Sketch - " + (document.FileName == null ? "Untitled" : Path.GetFileName(document.FileName));
    }

    private void OnDocumentChanged(object sender, EventArgs e)
    {
        events.OnModified();
    }

    /// <summary>
    /// One checkable item for each section or floor that the layer names list, below the limit of
    /// those that the layer visibility holds.
    /// </summary>
    private void FillLayerMenu(ToolStripMenuItem menu, Func<LayerKeyParser, IEnumerable<int>> numbers, int limit, Func<int, bool> visible, Action<int, bool> setVisible, Action<int> setCount)
    {
        // Keeps numbers from 1 up to one below the limit, without duplicates and in order; the
        // count becomes the largest, so numbers 1 and 3 give a count of 3 and none gives 0.
        List<int> found = host.Document.Layers().SelectMany(l => numbers(LayerKeyParser.Parse(l.Name))).Where(n => n > 0 && n < limit).Distinct().OrderBy(n => n).ToList();
        setCount(found.Count == 0 ? 0 : found.Max());
        menu.DropDownItems.Clear();
        foreach (int number in found)
        {
            // Every item starts ticked and shows its number, which ShowChecks parses back; a click
            // flips that number's visibility.
            ToolStripMenuItem item = new ToolStripMenuItem(number.ToString()) { Checked = true };
            item.Click += (s, e) => setVisible(number, !visible(number));
            menu.DropDownItems.Add(item);
        }
        // A menu with nothing to list is disabled.
        menu.Enabled = found.Count != 0;
    }

    private bool SectionVisible(int section)
    {
        // Indexing holds for the numbers FillLayerMenu listed, which are all below the array's
        // length.
        return layers.SectionVisibility()[section];
    }

    private bool FloorVisible(int floor)
    {
        return layers.FloorVisibility()[floor];
    }

    /// <summary>
    /// Ticks the items of the sections or floors that are shown, as the last edit or undo left them.
    /// </summary>
    private static void ShowChecks(ToolStripMenuItem menu, Func<int, bool> visible)
    {
        foreach (ToolStripMenuItem item in menu.DropDownItems)
        {
            item.Checked = visible(int.Parse(item.Text));
        }
    }

    internal void SaveDocument(string path)
    {
        if (path == null)
        {
            // A null path means Save As; cancelling the dialog returns without saving.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Sketch files (*.sketch)|*.sketch", DefaultExt = "sketch" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                path = dialog.FileName;
            }
        }
        try
        {
            // Only file and format errors are reported here; any other exception propagates.
            SaveTo(path);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidFormatException)
        {
            Log.Error("Error saving " + path, e);
            MessageBox.Show(this, "The sketch could not be saved.\n\n" + e.Message, "Save", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Writes the open sketch to the file; an error reaches the caller.
    /// </summary>
    internal void SaveTo(string path)
    {
        // Edited CAD lines must be written into the page entities first, or the file would hold
        // the lines as they were before editing.
        host.WriteBack();
        host.Document.Save(path);
        // OnSaved and the new title only follow a save that did not throw.
        events.OnSaved();
        Text = "Sketch - " + Path.GetFileName(path);
    }

    /// <summary>
    /// Turns the alignment tool on over the open page's vertices, or off.
    /// </summary>
    private void SetAlignment(bool on)
    {
        alignItem.Checked = on;
        // Any existing tool is torn down first, so turning it on twice rebuilds it over the
        // current page.
        if (overlay != null)
        {
            host.Input.Detach(alignTool);
            host.View.RemoveDecorators();
            overlay.HideOverlay();
            overlay.Dispose();
            overlay = null;
            host.Status = "";
        }
        if (!on)
        {
            host.View.Invalidate();
            return;
        }
        overlay = new AlignmentOverlay(host);
        VertexGroup points = new VertexGroup();
        // Every vertex of every polyline on the open page, hidden layers included, becomes a guide
        // point.
        foreach (AxfPolyline polyline in host.Page.Source.Entities.OfType<AxfPolyline>())
        {
            foreach (AxfVertex vertex in polyline.Vertices)
            {
                Vertex2D point = new Vertex2D(vertex.X, vertex.Y);
                points.Add(point);
                overlay.RegisterGuide(point);
            }
        }
        overlay.AddGroup(points, 0);
        // Guides are rebuilt once, after all points are registered.
        overlay.RebuildGuides();
        overlay.ShowOverlay();
        alignTool = overlay.CreateTool();
        // Shows the committed point with at most two decimals, so the point 12.5, 3 reads as
        // Reference point 12.5, 3.
        alignTool.Committed += (s, e) => host.Status = string.Format("Reference point {0:0.##}, {1:0.##}", e.Item.X, e.Item.Y);
        alignTool.Cancelled += (s, e) => host.Status = "";
        host.Input.Attach(alignTool);
        host.View.Decorate(alignTool.CreateSnapTransform());
        host.View.Invalidate();
    }

    /// <summary>
    /// Asks for the web portal's address; OK keeps it and turns the portal on.
    /// </summary>
    private void SetUpPortal()
    {
        using (Form dialog = new Form { Text = "Set up the portal", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(420, 90), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
        {
            TextBox address = new TextBox { Text = Settings.Default.PortalUrl, Bounds = new Rectangle(10, 28, 400, 20) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(254, 58, 75, 24) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(335, 58, 75, 24) };
            dialog.Controls.AddRange(new Control[] { new Label { Text = "Portal address:", Bounds = new Rectangle(10, 8, 400, 18) }, address, ok, cancel });
            dialog.AcceptButton = ok;
            dialog.CancelButton = cancel;
            Uri uri;
            // Settings change only on OK with a text that parses, after trimming, as an absolute
            // URI; PortalMode then becomes web.
            if (dialog.ShowDialog(this) == DialogResult.OK && Uri.TryCreate(address.Text.Trim(), UriKind.Absolute, out uri))
            {
                Settings.Default.PortalUrl = uri.ToString();
                Settings.Default.PortalMode = "web";
                Settings.Default.Save();
            }
        }
    }

    /// <summary>
    /// The portal client for the configured address, or null when there is none.
    /// </summary>
    private PortalClient CreatePortalClient()
    {
        Uri uri;
        // No client when the mode is none or the saved address is not an absolute URI.
        if (Settings.Default.PortalMode == "none" || !Uri.TryCreate(Settings.Default.PortalUrl, UriKind.Absolute, out uri))
        {
            return null;
        }
        string path = Settings.Default.TextLibraryPath;
        // A relative text library path is taken from the program's base directory, not from the
        // current directory.
        return new PortalClient(uri, Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
    }

    /// <summary>
    /// Raised by SetReading only when one of the reading properties actually changes value.
    /// </summary>
    public event EventHandler ValueChanged;

    public string Caption
    {
        get { return caption; }
        set { SetReading(ref caption, value); }
    }

    public int Minimum
    {
        get { return minimum; }
        set { SetReading(ref minimum, value); }
    }

    public int Maximum
    {
        get { return maximum; }
        set { SetReading(ref maximum, value); }
    }

    public int Step
    {
        get { return step; }
        set { SetReading(ref step, value); }
    }

    public int Offset
    {
        get { return offset; }
        set { SetReading(ref offset, value); }
    }

    private void SetReading<T>(ref T field, T value)
    {
        // Uses the default equality for the type, so assigning the current value, such as 100 to
        // Maximum at start, raises nothing.
        if (!EqualityComparer<T>.Default.Equals(field, value))
        {
            field = value;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
