// Stand-in for Windows Search: answers the Windows Search SQL that PlaylistMover builds
// (SELECT ... FROM SystemIndex WHERE SCOPE=... AND CONTAINS(...) ... ORDER BY System.DateModified)
// from the files on disk, reading their tags with TagLibSharp.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace System.Data.OleDb
{
    /// <summary>
    /// Windows Search can also order by other properties, but this stub accepts only
    /// System.DateModified after ORDER BY and throws NotSupportedException for any other.
    /// </summary>
    internal class SearchQuery
    {
        private class Token
        {
            public bool Literal;
            public string Text;
        }

        private readonly List<Token> tokens = new List<Token>();
        private int next;
        private readonly List<string> columns = new List<string>();
        private readonly List<string> scopes = new List<string>();
        private readonly Func<SearchItem, bool> condition;
        private readonly string orderBy;
        private readonly bool descending;

        public SearchQuery(string sql)
        {
            Tokenize(sql);
            Expect("SELECT");
            do
            {
                columns.Add(Take().Text);
            } while (Accept(","));
            Expect("FROM");
            Take();
            Expect("WHERE");
            condition = ParseOr();
            if (Accept("ORDER"))
            {
                Expect("BY");
                orderBy = Take().Text;
                descending = Accept("DESC");
            }
            if (next < tokens.Count)
            {
                throw new InvalidOperationException("Unexpected '" + tokens[next].Text + "' in query: " + sql);
            }
        }

        public List<string[]> Run()
        {
            IEnumerable<string> files = scopes.Where(Directory.Exists)
                .SelectMany(folder => Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
                .Distinct();
            List<SearchItem> found = files.Select(file => new SearchItem(file)).Where(condition).ToList();
            if (orderBy != null)
            {
                if (!orderBy.Equals("System.DateModified", StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotSupportedException("ORDER BY " + orderBy);
                }
                found = (descending ? found.OrderByDescending(item => item.Modified) : found.OrderBy(item => item.Modified))
                    .ThenBy(item => item.Path, StringComparer.Ordinal).ToList();
            }
            return found.Select(item => columns.Select(column => string.Join("; ", item.Values(column))).ToArray()).ToList();
        }

        // SQL string literals take '' for a quote.
        private void Tokenize(string sql)
        {
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '\'')
                {
                    StringBuilder literal = new StringBuilder();
                    for (i++; i < sql.Length; i++)
                    {
                        if (sql[i] != '\'')
                        {
                            literal.Append(sql[i]);
                        }
                        else if (i + 1 < sql.Length && sql[i + 1] == '\'')
                        {
                            literal.Append(sql[++i]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    i++;
                    tokens.Add(new Token { Literal = true, Text = literal.ToString() });
                }
                else if (c == '"')
                {
                    int end = sql.IndexOf('"', i + 1);
                    tokens.Add(new Token { Text = sql.Substring(i + 1, end - i - 1) });
                    i = end + 1;
                }
                else if ("(),=".IndexOf(c) >= 0)
                {
                    tokens.Add(new Token { Text = c.ToString() });
                    i++;
                }
                else
                {
                    int start = i;
                    while (i < sql.Length && !char.IsWhiteSpace(sql[i]) && "(),='\"".IndexOf(sql[i]) < 0)
                    {
                        i++;
                    }
                    tokens.Add(new Token { Text = sql.Substring(start, i - start) });
                }
            }
        }

        private Func<SearchItem, bool> ParseOr()
        {
            Func<SearchItem, bool> left = ParseAnd();
            while (Accept("OR"))
            {
                Func<SearchItem, bool> first = left, second = ParseAnd();
                left = item => first(item) || second(item);
            }
            return left;
        }

        private Func<SearchItem, bool> ParseAnd()
        {
            Func<SearchItem, bool> left = ParseTerm();
            while (Accept("AND"))
            {
                Func<SearchItem, bool> first = left, second = ParseTerm();
                left = item => first(item) && second(item);
            }
            return left;
        }

        private Func<SearchItem, bool> ParseTerm()
        {
            if (Accept("("))
            {
                Func<SearchItem, bool> inner = ParseOr();
                Expect(")");
                return inner;
            }
            if (Accept("SCOPE"))
            {
                Expect("=");
                string folder = TakeLiteral();
                if (folder.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    folder = folder.Substring("file:".Length);
                }
                folder = Path.GetFullPath(folder);
                scopes.Add(folder);
                string prefix = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return item => item.Path.StartsWith(prefix, StringComparison.Ordinal);
            }
            Expect("CONTAINS");
            Expect("(");
            string property = Take().Text;
            Expect(",");
            string term = TakeLiteral();
            if (Accept(","))
            {
                // In Windows Search an optional third CONTAINS argument gives a locale for word
                // breaking; this stub reads the token and ignores it.
                Take();
            }
            Expect(")");
            // One word, or a "quoted phrase": its double quotes, like all punctuation, only separate words.
            List<string> phrase = Words(term);
            // Windows Search also reads AND, OR, NOT, NEAR and trailing * wildcards inside a
            // CONTAINS condition, but here each of them is only another word to match, so 'Twice*'
            // matches just the whole word twice.
            return item => phrase.Count > 0 && item.Values(property).Any(value => ContainsPhrase(Words(value), phrase));
        }

        // Words are runs of letters and digits, compared without case.
        private static List<string> Words(string text)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            foreach (char c in text + " ")
            {
                if (char.IsLetterOrDigit(c))
                {
                    word.Append(char.ToLowerInvariant(c));
                }
                else if (word.Length > 0)
                {
                    words.Add(word.ToString());
                    word.Clear();
                }
            }
            return words;
        }

        private static bool ContainsPhrase(List<string> words, List<string> phrase)
        {
            for (int start = 0; start + phrase.Count <= words.Count; start++)
            {
                if (words.Skip(start).Take(phrase.Count).SequenceEqual(phrase))
                {
                    return true;
                }
            }
            return false;
        }

        private bool Accept(string text)
        {
            if (next < tokens.Count && !tokens[next].Literal && tokens[next].Text.Equals(text, StringComparison.OrdinalIgnoreCase))
            {
                next++;
                return true;
            }
            return false;
        }

        private void Expect(string text)
        {
            if (!Accept(text))
            {
                throw new InvalidOperationException("Expected " + text + " at token " + next);
            }
        }

        private Token Take()
        {
            if (next >= tokens.Count)
            {
                throw new InvalidOperationException("Query ends too early");
            }
            return tokens[next++];
        }

        private string TakeLiteral()
        {
            Token token = Take();
            if (!token.Literal)
            {
                throw new InvalidOperationException("Expected a string literal, not " + token.Text);
            }
            return token.Text;
        }
    }
}
