// Stand-in for the commercial ribbon library's Office2007RibbonForm (DevComponents DotNetBar).
// It is a plain WinForms Form; the program puts its ribbon commands in an ordinary menu.
namespace DevComponents.DotNetBar
{
    public class Office2007RibbonForm : System.Windows.Forms.Form
    {
    }
}
