using System;
using Apex.CAD.SceneGraph;
using Apex.UI.Input;
using SylaTo;

/// <summary>
/// Holds what the program's tools work with: the canvas, its zoom, the scene it draws, the pen on
/// the canvas, the measuring device and its link, the input processing and the open sketch and
/// page.
/// </summary>
internal sealed class ToolHost
{
    private string status = "";

    public ToolHost()
    {
        Scene = new EntityContext("scene");
        ZoomArea = new ZoomArea();
        Serial = new Apex.Disto.SerialLink();
        Input = new InputProcessing(this);
        View = new CanvasView(this);
        Pen = new InkInputDevice(View, Input);
        Device = new Apex.Disto.MeasuringDevice();
        Device.Triggered += (s, e) => Input.DeviceTrigger(null);
        Device.Measured += (s, e) => Input.Measured(e);
    }

    public CanvasView View { get; private set; }

    public ZoomArea ZoomArea { get; private set; }

    public EntityContext Scene { get; private set; }

    public InkInputDevice Pen { get; private set; }

    public Apex.Disto.MeasuringDevice Device { get; private set; }

    public Apex.Disto.SerialLink Serial { get; private set; }

    public InputProcessing Input { get; private set; }

    public SketchDocument Document { get; private set; }

    public SketchPage Page { get; private set; }

    /// <summary>
    /// The scene of the open page.
    /// </summary>
    public PageScene PageScene { get; private set; }

    public event EventHandler StatusChanged;

    public string Status
    {
        get { return status; }
        set
        {
            status = value ?? "";
            StatusChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Shows the first page of a sketch and fits it into the canvas.
    /// </summary>
    public void Open(SketchDocument document)
    {
        if (Document != null)
        {
            Document.Changed -= OnDocumentChanged;
        }
        Document = document;
        Page = document.GetPages().Count != 0 ? document.GetPages().GetAt(0) : document.AddPage(new SketchPage2());
        Document.Changed += OnDocumentChanged;
        Rebuild();
        View.FitPage();
    }

    /// <summary>
    /// Shows another page of the open sketch.
    /// </summary>
    public void ShowPage(int index)
    {
        Page = Document.GetPages().GetAt(index);
        Rebuild();
        View.FitPage();
    }

    /// <summary>
    /// Builds the open page's scene again, after its content changed.
    /// </summary>
    public void Rebuild()
    {
        if (PageScene != null)
        {
            Scene.RemoveChild(PageScene.Root);
        }
        PageScene = new PageScene(Document, Page);
        Scene.AddChild(PageScene.Root);
        View.Invalidate();
    }

    /// <summary>
    /// Puts what the canvas holds of the open page back into it before the sketch is written: its
    /// CAD lines and its view.
    /// </summary>
    public void WriteBack()
    {
        PageScene.WriteBack();
        View.StoreView();
    }

    private void OnDocumentChanged(object sender, EventArgs e)
    {
        Rebuild();
    }
}
