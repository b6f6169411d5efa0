/*
 * A yes or no choice where No is 0, so default(BooleanChoice) is No.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public enum BooleanChoice
{
	No,
	Yes
}
