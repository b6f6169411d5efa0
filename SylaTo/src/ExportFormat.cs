/*
 * COM-visible export targets numbered 0 to 2 by position.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
public enum ExportFormat
{
	Csv,
	Xml,
	Json
}
