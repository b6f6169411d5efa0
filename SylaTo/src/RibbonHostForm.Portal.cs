/*
 * Uploads the text library to the portal from the ribbon form, running portal setup first when the
 * portal mode setting is "none", then reporting success or failure in a message box and logging
 * failures.
 */
using DevComponents.DotNetBar;

using System;

using System.Windows.Forms;

using Nexus.Properties;

internal partial class RibbonHostForm : DevComponents.DotNetBar.Office2007RibbonForm, IRibbonHost, IEventSource, IDisposable, IFormState, IEventRegistry, ICommandSource, IRibbonHost2, IWin32Window, IReadingSet, IEventNotifier
{
	private delegate void BoolHandler(bool value);

	/// <summary>
	/// Because this is async void, callers cannot await it, and the catch below is the only place
	/// upload errors are handled.
	/// </summary>
	private async void UploadTextLibraryToPortal()
	{
		if (Settings.Default.PortalMode == "none")
		{
			this.SetUpPortal();
			// The setting is read again after SetUpPortal; if it is still "none", nothing is
			// uploaded.
			if (Settings.Default.PortalMode == "none")
			{
				return;
			}
		}
		if (this.CreatePortalClient() == null)
		{
			return;
		}
		try
		{
			await this.CreatePortalClient().UploadTextLibrary();
			MessageBox.Show(this, "The Text Library was uploaded to your ApexPortal.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		catch (Exception exception)
		{
			MessageBox.Show(this, "Sorry, but the Text Library could not be uploaded to your ApexPortal.\n\n" + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			// The exception message is shown to the user, and the full exception goes to the log.
			RibbonHostForm.Log.Error("Error uploading Text Library to the ApexPortal", exception);
		}
	}
}
