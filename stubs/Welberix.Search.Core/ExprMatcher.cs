// Stands in for the outside search library Welberix.Search.Core: matching text by an expression type.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Welberix.Search.Core
{
    /// <summary>
    /// An expression compiled into a tree of AND/OR/NOT over regex terms.
    /// Dos: wildcards separated by "|", ";" or ","; any one matches. RegularExpression: regexes
    /// separated by ";"; any one matches. ExactMatch: the literal text. FileHash (as text): items
    /// separated by ","; any one contained. Boolean, BooleanRegularExpression and WholeWord: terms
    /// joined by AND, OR, NOT (adjacent terms mean AND; NOT binds tighter than AND, AND than OR),
    /// with ( ) and "literal phrases"; terms are wildcards, regexes or whole-word wildcards.
    /// For a name (bWhole) wildcard and literal terms must match the whole name; regexes never are
    /// anchored.
    /// </summary>
    internal class ExprMatcher
    {
        private class Node
        {
            public char Op; // 'T' term, '&', '|', '!'
            public Node Left, Right;
            public Regex Term;
            public bool Negated;
            public bool Found;
        }

        private readonly Node m_root;
        private readonly List<Node> m_terms = new List<Node>();
        private readonly ExpressionType m_type;
        private readonly RegexOptions m_options;
        private readonly bool m_bWhole;
        private List<string> m_tokens;
        private int m_nPos;

        /// <summary>
        /// Throws ArgumentException for a malformed expression or regex.
        /// </summary>
        public ExprMatcher(string strExpr, ExpressionType type, bool bMatchCase, bool bWhole)
        {
            m_type = type;
            m_bWhole = bWhole;
            m_options = RegexOptions.CultureInvariant | (bMatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            switch (type)
            {
                case ExpressionType.DosExpression:
                    m_root = anyOf(strExpr, new char[] { '|', ';', ',' });
                    break;
                case ExpressionType.RegularExpression:
                    m_root = anyOf(strExpr, new char[] { ';' });
                    break;
                case ExpressionType.FileHash:
                    m_root = anyOf(strExpr, new char[] { ',' });
                    break;
                case ExpressionType.ExactMatch:
                    m_root = term(strExpr, true, false);
                    break;
                default:
                    m_tokens = new List<string>();
                    foreach (Match m in Regex.Matches(strExpr, "\"[^\"]*\"?|[()]|[^\\s()\"]+"))
                        m_tokens.Add(m.Value);
                    m_root = parseOr(false);
                    if (m_nPos < m_tokens.Count)
                        throw new ArgumentException("Unexpected '" + m_tokens[m_nPos] + "' in expression: " + strExpr);
                    break;
            }
        }

        public bool isMatch(string strText)
        {
            return eval(m_root, false, strText);
        }

        public void reset()
        {
            foreach (Node n in m_terms)
                n.Found = false;
        }

        /// <summary>
        /// Notes which terms occur on the line; true when a term not under NOT occurs.
        /// </summary>
        public bool matchLine(string strLine)
        {
            bool bHit = false;
            foreach (Node n in m_terms)
            {
                if (n.Term.IsMatch(strLine))
                {
                    n.Found = true;
                    bHit |= !n.Negated;
                }
            }
            return bHit;
        }

        /// <summary>
        /// The expression over the lines given to matchLine since reset.
        /// </summary>
        public bool isFound()
        {
            return eval(m_root, true, null);
        }

        /// <summary>
        /// A term's value is whether it was found (bFound) or else whether it matches strText.
        /// </summary>
        private static bool eval(Node n, bool bFound, string strText)
        {
            switch (n.Op)
            {
                case '&': return eval(n.Left, bFound, strText) && eval(n.Right, bFound, strText);
                case '|': return eval(n.Left, bFound, strText) || eval(n.Right, bFound, strText);
                case '!': return !eval(n.Left, bFound, strText);
                default: return bFound ? n.Found : n.Term.IsMatch(strText);
            }
        }

        private Node anyOf(string strExpr, char[] separators)
        {
            Node root = null;
            foreach (string strPart in strExpr.Split(separators))
            {
                string str = strPart.Trim();
                if (str.Length > 1 && str[0] == '(' && str[str.Length - 1] == ')')
                    str = str.Substring(1, str.Length - 2).Trim();
                if (str.Length == 0)
                    continue;
                Node n = term(str, m_type == ExpressionType.FileHash, false);
                root = root == null ? n : new Node { Op = '|', Left = root, Right = n };
            }
            if (root == null)
                throw new ArgumentException("Empty expression");
            return root;
        }

        private Node term(string strText, bool bLiteral, bool bNegated)
        {
            string strPattern;
            bool bRegex = !bLiteral && (m_type == ExpressionType.RegularExpression || m_type == ExpressionType.BooleanRegularExpression);
            if (bRegex)
                strPattern = strText;
            else if (bLiteral)
                strPattern = Regex.Escape(strText);
            else
                strPattern = Regex.Escape(strText).Replace(@"\*", ".*").Replace(@"\?", ".");
            if (m_type == ExpressionType.WholeWord)
                strPattern = @"\b(?:" + strPattern + @")\b";
            if (m_bWhole && !bRegex && m_type != ExpressionType.FileHash)
                strPattern = "^(?:" + strPattern + ")$";
            Node n = new Node { Op = 'T', Term = new Regex(strPattern, m_options), Negated = bNegated };
            m_terms.Add(n);
            return n;
        }

        private string peek()
        {
            return m_nPos < m_tokens.Count ? m_tokens[m_nPos] : null;
        }

        private Node parseOr(bool bNegated)
        {
            Node left = parseAnd(bNegated);
            while (peek() == "OR")
            {
                m_nPos++;
                left = new Node { Op = '|', Left = left, Right = parseAnd(bNegated) };
            }
            return left;
        }

        private Node parseAnd(bool bNegated)
        {
            Node left = parseNot(bNegated);
            while (peek() != null && peek() != "OR" && peek() != ")")
            {
                if (peek() == "AND")
                    m_nPos++;
                left = new Node { Op = '&', Left = left, Right = parseNot(bNegated) };
            }
            return left;
        }

        private Node parseNot(bool bNegated)
        {
            if (peek() == "NOT")
            {
                m_nPos++;
                return new Node { Op = '!', Left = parseNot(!bNegated) };
            }
            string strToken = peek();
            if (strToken == null || strToken == ")" || strToken == "AND" || strToken == "OR")
                throw new ArgumentException("Term missing in expression");
            m_nPos++;
            if (strToken == "(")
            {
                Node inner = parseOr(bNegated);
                if (peek() != ")")
                    throw new ArgumentException("')' missing in expression");
                m_nPos++;
                return inner;
            }
            if (strToken[0] == '"')
                return term(strToken.Trim('"'), true, bNegated);
            return term(strToken, false, bNegated);
        }
    }
}
