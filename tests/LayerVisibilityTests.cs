/*
 * Hides and shows layers by section and floor numbers taken from layer names. It checks that each
 * change is one undoable edit, that indexes are range-checked, and that the View menu lists only
 * the configured counts. Document adds three visible layers: walls on section 1 floor 1, doors on
 * section 1 floor 2, and stairs on section 2 naming floors 1 and 2.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SylaTo;
using Xunit;

public class LayerVisibilityTests
{
    private static SketchDocument Document()
    {
        SketchDocument document = SketchDocument.New();
        document.Layers().Add(new LayerProperties("S1 F1 Walls", false));
        document.Layers().Add(new LayerProperties("S1 F2 Doors", false));
        document.Layers().Add(new LayerProperties("S2 F1 F2 Stairs", false));
        return document;
    }

    private static string[] Hidden(SketchDocument document)
    {
        return document.Layers().Where(l => l.Hidden).Select(l => l.Name).ToArray();
    }

    [Fact]
    public void HidingASectionIsOneUndoableEdit()
    {
        SketchDocument document = Document();
        LayerVisibility layers = new LayerVisibility(document) { SectionCount = 2, FloorCount = 2 };
        // Hiding section 1 twice still leaves one undo step: after one Undo nothing is hidden and
        // nothing is left to undo. Redo hides both section-1 layers again.
        layers.SetSectionVisible(1, false);
        layers.SetSectionVisible(1, false);
        Assert.Equal(new[] { "S1 F1 Walls", "S1 F2 Doors" }, Hidden(document));
        Assert.False(layers.SectionVisibility()[1]);
        document.Undo();
        Assert.Empty(Hidden(document));
        Assert.True(layers.SectionVisibility()[1]);
        Assert.False(document.CanUndo());
        document.Redo();
        Assert.Equal(2, Hidden(document).Length);
    }

    [Fact]
    public void FloorsAndRangesFollowTheRules()
    {
        SketchDocument document = Document();
        LayerVisibility layers = new LayerVisibility(document) { SectionCount = 2, FloorCount = 2 };
        // Floor 2 hides the doors and also the stairs, because the stairs layer names floor 2
        // among its floors.
        layers.SetFloorVisible(2, false);
        Assert.Equal(new[] { "S1 F2 Doors", "S2 F1 F2 Stairs" }, Hidden(document));
        // Indexes are 1-based: section 3 is past the count of 2, and floor 0 is below 1.
        Assert.Throws<ArgumentOutOfRangeException>(() => layers.SetSectionVisible(3, false));
        Assert.Throws<ArgumentOutOfRangeException>(() => layers.SetFloorVisible(0, false));
        // With counts of 3, section 3 and floor 3 match no layer, yet their flags still change.
        // One Undo reverts only the later floor change, so the section stays hidden.
        LayerVisibility sparse = new LayerVisibility(document) { SectionCount = 3, FloorCount = 3 };
        sparse.SetSectionVisible(3, false);
        sparse.SetFloorVisible(3, false);
        document.Undo();
        Assert.True(sparse.FloorVisibility()[3]);
        Assert.False(sparse.SectionVisibility()[3]);

        // A layer naming section 25 and floor 100 is added, yet each View submenu is still
        // expected to list only 1 and 2.
        document.Layers().Add(new LayerProperties("S25 F100 Annex", false));
        using (RibbonHostForm form = new RibbonHostForm())
        {
            form.ShowDocument(document);
            ToolStripMenuItem view = (ToolStripMenuItem)form.MainMenuStrip.Items[2];
            foreach (ToolStripMenuItem menu in view.DropDownItems)
            {
                menu.ShowDropDown();
                Assert.Equal(new[] { "1", "2" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            }
        }
    }
}
