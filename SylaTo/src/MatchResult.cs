/*
 * Match strengths that rise from NoMatch, which is 0 and the default.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public enum MatchResult
{
	NoMatch,
	PartialMatch,
	FullMatch
}
