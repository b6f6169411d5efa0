/*
 * Holds subscriber lists for numbered EventHandler slots and changes them without locks, so
 * handlers can be added or removed from any thread. Each public add or remove method passes its
 * own backing field by reference to one of two shared helpers. Each helper builds a new delegate
 * from the value it last read and publishes it with a compare-and-swap, retrying until no other
 * thread changed the field in between. Delegates are immutable, so code that copied a field
 * earlier keeps a consistent invocation list while a change is in flight.
 */
using System;
using System.Threading;
using System.Windows.Forms;

internal partial class RibbonHostForm : DevComponents.DotNetBar.Office2007RibbonForm,
    IRibbonHost, IEventSource, IDisposable, IFormState, IEventRegistry, ICommandSource, IRibbonHost2, IWin32Window, IReadingSet, IEventNotifier
{
    /// <summary>
    /// The field goes by ref so the helper compares and replaces the stored field itself; passing
    /// its value would only change a local copy.
    /// </summary>
    public void AddHandler01(EventHandler value) => AtomicAdd(ref handler01, value);

    public void RemoveHandler01(EventHandler value) => AtomicRemove(ref handler01, value);

    public void AddHandler02(EventHandler value) => AtomicAdd(ref handler02, value);

    public void RemoveHandler02(EventHandler value) => AtomicRemove(ref handler02, value);

    public void AddHandler03(EventHandler value) => AtomicAdd(ref handler03, value);

    public void RemoveHandler03(EventHandler value) => AtomicRemove(ref handler03, value);

    public void AddHandler04(EventHandler value) => AtomicAdd(ref handler04, value);

    public void RemoveHandler04(EventHandler value) => AtomicRemove(ref handler04, value);

    public void AddHandler05(EventHandler value) => AtomicAdd(ref handler05, value);

    public void RemoveHandler05(EventHandler value) => AtomicRemove(ref handler05, value);

    public void AddHandler06(EventHandler value) => AtomicAdd(ref handler06, value);

    public void RemoveHandler06(EventHandler value) => AtomicRemove(ref handler06, value);

    public void AddHandler07(EventHandler value) => AtomicAdd(ref handler07, value);

    public void RemoveHandler07(EventHandler value) => AtomicRemove(ref handler07, value);

    public void AddHandler08(EventHandler value) => AtomicAdd(ref handler08, value);

    public void RemoveHandler08(EventHandler value) => AtomicRemove(ref handler08, value);

    public void AddHandler09(EventHandler value) => AtomicAdd(ref handler09, value);

    public void RemoveHandler09(EventHandler value) => AtomicRemove(ref handler09, value);

    public void AddHandler10(EventHandler value) => AtomicAdd(ref handler10, value);

    public void RemoveHandler10(EventHandler value) => AtomicRemove(ref handler10, value);

    public void AddHandler11(EventHandler value) => AtomicAdd(ref handler11, value);

    public void RemoveHandler11(EventHandler value) => AtomicRemove(ref handler11, value);

    public void AddHandler12(EventHandler value) => AtomicAdd(ref handler12, value);

    public void RemoveHandler12(EventHandler value) => AtomicRemove(ref handler12, value);

    public void AddHandler13(EventHandler value) => AtomicAdd(ref handler13, value);

    public void RemoveHandler13(EventHandler value) => AtomicRemove(ref handler13, value);

    public void AddHandler14(EventHandler value) => AtomicAdd(ref handler14, value);

    public void RemoveHandler14(EventHandler value) => AtomicRemove(ref handler14, value);

    public void AddHandler15(EventHandler value) => AtomicAdd(ref handler15, value);

    public void RemoveHandler15(EventHandler value) => AtomicRemove(ref handler15, value);

    public void AddHandler16(EventHandler value) => AtomicAdd(ref handler16, value);

    public void RemoveHandler16(EventHandler value) => AtomicRemove(ref handler16, value);

    public void AddHandler17(EventHandler value) => AtomicAdd(ref handler17, value);

    public void RemoveHandler17(EventHandler value) => AtomicRemove(ref handler17, value);

    public void AddHandler18(EventHandler value) => AtomicAdd(ref handler18, value);

    public void RemoveHandler18(EventHandler value) => AtomicRemove(ref handler18, value);

    public void AddHandler19(EventHandler value) => AtomicAdd(ref handler19, value);

    public void RemoveHandler19(EventHandler value) => AtomicRemove(ref handler19, value);

    public void AddHandler20(EventHandler value) => AtomicAdd(ref handler20, value);

    public void RemoveHandler20(EventHandler value) => AtomicRemove(ref handler20, value);

    public void AddHandler21(EventHandler value) => AtomicAdd(ref handler21, value);

    public void RemoveHandler21(EventHandler value) => AtomicRemove(ref handler21, value);

    public void AddHandler22(EventHandler value) => AtomicAdd(ref handler22, value);

    public void RemoveHandler22(EventHandler value) => AtomicRemove(ref handler22, value);

    public void AddHandler23(EventHandler value) => AtomicAdd(ref handler23, value);

    public void RemoveHandler23(EventHandler value) => AtomicRemove(ref handler23, value);

    public void AddHandler24(EventHandler value) => AtomicAdd(ref handler24, value);

    public void RemoveHandler24(EventHandler value) => AtomicRemove(ref handler24, value);

    public void AddHandler25(EventHandler value) => AtomicAdd(ref handler25, value);

    public void RemoveHandler25(EventHandler value) => AtomicRemove(ref handler25, value);

    public void AddHandler26(EventHandler value) => AtomicAdd(ref handler26, value);

    public void RemoveHandler26(EventHandler value) => AtomicRemove(ref handler26, value);

    public void AddHandler27(EventHandler value) => AtomicAdd(ref handler27, value);

    public void RemoveHandler27(EventHandler value) => AtomicRemove(ref handler27, value);

    public void AddHandler28(EventHandler value) => AtomicAdd(ref handler28, value);

    public void RemoveHandler28(EventHandler value) => AtomicRemove(ref handler28, value);

    public void AddHandler29(EventHandler value) => AtomicAdd(ref handler29, value);

    /// <summary>
    /// Appends value to the invocation list in target. A null target becomes just value, and a null
    /// value leaves the list as it was, so the swap then stores the same reference.
    /// </summary>
    private static void AtomicAdd(ref EventHandler target, EventHandler value)
    {
        // Only this first read is a plain one; after a failed swap, current already holds the
        // newer value the swap returned.
        EventHandler current = target;
        EventHandler seen;
        do
        {
            seen = current;
            // Combine builds a new delegate and leaves seen untouched, so losing the race costs
            // nothing but another pass.
            EventHandler combined = (EventHandler)Delegate.Combine(seen, value);
            // The swap stores combined only if target still equals seen, and returns what target
            // held. Example: this thread reads X, another thread stores X+B first; the swap
            // returns X+B, the loop repeats with seen = X+B and stores X+B+value, so neither
            // addition is lost.
            current = Interlocked.CompareExchange(ref target, combined, seen);
        } while (current != seen);
    }

    private static void AtomicRemove(ref EventHandler target, EventHandler value)
    {
        EventHandler current = target;
        EventHandler seen;
        do
        {
            seen = current;
            // Remove takes out the last matching occurrence of value's invocation list; if value
            // is absent the same delegate comes back, and if nothing remains the result is null.
            EventHandler reduced = (EventHandler)Delegate.Remove(seen, value);
            // Retries on the same rule as the add path: a change by another thread between the
            // read and the swap makes current differ from seen, and the removal is redone against
            // the newer list.
            current = Interlocked.CompareExchange(ref target, reduced, seen);
        } while (current != seen);
    }
}
