/*
 * Declares a callback that takes a Windows Forms Message and returns a bool.
 */
using System.Windows.Forms;

namespace Apex.Integration
{
	internal delegate bool MessageHandler( Message message );
}
