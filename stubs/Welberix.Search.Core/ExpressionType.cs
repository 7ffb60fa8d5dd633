// Stands in for the outside search library Welberix.Search.Core: the match types and attribute states.
namespace Welberix.Search.Core
{
    /// <summary>
    /// Seven match types. The Manager names each one; the command line and the core use other
    /// spellings, declared here as aliases of the same values. Persist the value as an int, since
    /// ToString() may give any alias.
    /// </summary>
    public enum ExpressionType
    {
        DosExpression = 0,
        BooleanExpression = 1,
        BooleanRegularExpression = 2,
        RegularExpression = 3,
        ExactMatch = 4,
        WholeWord = 5,
        FileHash = 6,

        Dos = DosExpression,
        MultiWildcard = DosExpression,
        Boolean = BooleanExpression,
        Wildcard = BooleanExpression,
        Regex = BooleanRegularExpression,
        RegEx = RegularExpression,
        MultiRegex = RegularExpression,
        Exact = ExactMatch,
        Text = ExactMatch,
        WildcardWords = WholeWord,
        Hash = FileHash,
        MultiContains = FileHash
    }

    public enum AttributeState
    {
        DontCare,
        Off,
        On
    }
}
