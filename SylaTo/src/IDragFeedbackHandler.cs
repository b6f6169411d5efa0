/*
 * Drag-source callbacks for Windows Forms feedback and continue queries, each given the view
 * context.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

[ComVisible(false)]
public interface IDragFeedbackHandler
{
	bool HandleFeedback(ViewContext context, GiveFeedbackEventArgs e);
	bool HandleQueryContinue(ViewContext context, QueryContinueDragEventArgs e);
}
