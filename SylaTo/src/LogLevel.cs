/// <summary>
/// Ordered severities from Trace at 0 to Error at 4, so comparisons such as &gt;= Warning work.
/// </summary>
internal enum LogLevel
{
	Trace,
	Debug,
	Info,
	Warning,
	Error
}
