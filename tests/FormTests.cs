/*
 * Checks the host form's top menu and how its private event-handler fields behave under concurrent
 * and repeated adds, reading the fields by reflection. Parallel test execution is disabled for the
 * whole assembly, so tests that show forms or change shared settings never run at the same time.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FormTests
{
    [Fact]
    public void FormOpensWithItsMenuAndCloses()
    {
        using (RibbonHostForm form = new RibbonHostForm())
        {
            form.Show();
            Application.DoEvents();
            Assert.True(form.Visible);
            Assert.Equal(new[] { "&File", "&Edit", "&View", "&Tools" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            form.Close();
        }
    }

    private static EventHandler Field(RibbonHostForm form, string name)
    {
        // Reads a private delegate field by name; null means no handler is attached.
        return (EventHandler)typeof(RibbonHostForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    [Fact]
    public void HandlersAddedFromManyThreadsAreAllKept()
    {
        using (RibbonHostForm form = new RibbonHostForm())
        {
            int calls = 0;
            // All 200 concurrent adds must survive, so one invoke counts 200. The neighbouring
            // field stays null, so the adds touched only their own field.
            Parallel.For(0, 200, i => form.AddHandler07((s, e) => System.Threading.Interlocked.Increment(ref calls)));
            Field(form, "handler07")(form, EventArgs.Empty);
            Assert.Equal(200, calls);
            Assert.Null(Field(form, "handler08"));
        }
    }

    [Fact]
    public void HandlerAddedTwiceNeedsTwoRemovals()
    {
        using (RibbonHostForm form = new RibbonHostForm())
        {
            EventHandler handler = (s, e) => { };
            // Delegate removal drops one copy at a time, so two adds need two removes before the
            // field is null again.
            form.AddHandler12(handler);
            form.AddHandler12(handler);
            form.RemoveHandler12(handler);
            Assert.Single(Field(form, "handler12").GetInvocationList());
            form.RemoveHandler12(handler);
            Assert.Null(Field(form, "handler12"));
        }
    }
}
