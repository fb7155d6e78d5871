// Stand-in for Prism 4's UriQuery (not served by any registry): the navigation parameters
// parsed from a query string such as "BusinessProcessId=5&DocId=12".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Practices.Prism
{
    public class UriQuery : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        public UriQuery()
        {
        }

        /// <summary>Parses "a=1&amp;b=2" (a leading '?' is allowed); keys and values are Uri-unescaped.</summary>
        public UriQuery(string query)
        {
            if (string.IsNullOrEmpty(query))
                return;
            if (query.StartsWith("?", StringComparison.Ordinal))
                query = query.Substring(1);

            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string key = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                Add(Uri.UnescapeDataString(key), Uri.UnescapeDataString(value));
            }
        }

        /// <summary>The first value given for <paramref name="key"/>, or null when there is none.</summary>
        public string this[string key]
        {
            get
            {
                foreach (KeyValuePair<string, string> entry in entries)
                {
                    if (entry.Key == key)
                        return entry.Value;
                }
                return null;
            }
        }

        public void Add(string name, string value)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            entries.Add(new KeyValuePair<string, string>(name, value));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>"?a=1&amp;b=2" with escaped keys and values, or "" when empty (as in Prism).</summary>
        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (KeyValuePair<string, string> entry in entries)
            {
                text.Append(text.Length == 0 ? '?' : '&');
                text.Append(Uri.EscapeDataString(entry.Key)).Append('=').Append(Uri.EscapeDataString(entry.Value ?? string.Empty));
            }
            return text.ToString();
        }
    }
}
