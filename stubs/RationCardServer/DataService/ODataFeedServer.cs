/*
 * Serves the rows of named sets as Atom feeds over HTTP. A background thread accepts requests and
 * queues each one to the thread pool, where Process reads the path and query, filters, sorts and
 * pages the rows, and WriteFeed writes every readable public property of a supported type. Parser
 * compiles the $filter and $orderby texts into closures over a row; these read properties by
 * reflection through MemberValue and compare values through CompareValues and SortCompare.
 * Property lists, key names and looked-up properties are cached per type in static dictionaries
 * that all instances share. Every exception thrown by Process becomes an m:error reply, with the
 * status it carries or 500.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;

namespace RationCardServer.DataService
{
    /// <summary>
    /// A read-only OData (v1, Atom) data service on HttpListener, in place of the server's WCF
    /// Data Service, for System.Data.Services.Client. It answers GET on prefix + Set (or Set()),
    /// with $filter, $orderby, $top and $skip ($select, $expand and the rest are ignored: whole
    /// entries are sent). The rows come from entitySet(name); the set name is the entity's CLR
    /// class name, and its key is from the class's DataServiceKey attribute. Strings compare
    /// ignoring case, like SQL Server's usual collation.
    /// </summary>
    public class ODataFeedServer
    {
        private const string NsAtom = "http://www.w3.org/2005/Atom";
        private const string NsD = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        private const string NsM = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";
        private const string NsScheme = "http://schemas.microsoft.com/ado/2007/08/dataservices/scheme";
        private const string AtomType = "application/atom+xml;charset=utf-8";
        private const string XmlType = "application/xml;charset=utf-8";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        private static readonly Dictionary<Type, string> EdmTypes = new Dictionary<Type, string>
        {
            { typeof(string), "Edm.String" }, { typeof(char), "Edm.String" }, { typeof(bool), "Edm.Boolean" },
            { typeof(byte), "Edm.Byte" }, { typeof(sbyte), "Edm.SByte" }, { typeof(short), "Edm.Int16" },
            { typeof(int), "Edm.Int32" }, { typeof(long), "Edm.Int64" }, { typeof(decimal), "Edm.Decimal" },
            { typeof(double), "Edm.Double" }, { typeof(float), "Edm.Single" }, { typeof(DateTime), "Edm.DateTime" },
            { typeof(DateTimeOffset), "Edm.DateTimeOffset" }, { typeof(TimeSpan), "Edm.Time" },
            { typeof(Guid), "Edm.Guid" }, { typeof(byte[]), "Edm.Binary" }
        };
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> PropertyCache = new ConcurrentDictionary<Type, PropertyInfo[]>();
        private static readonly ConcurrentDictionary<Type, string[]> KeyCache = new ConcurrentDictionary<Type, string[]>();
        private static readonly ConcurrentDictionary<Tuple<Type, string>, PropertyInfo> MemberCache = new ConcurrentDictionary<Tuple<Type, string>, PropertyInfo>();

        private readonly string _prefix;
        private readonly string _basePath;
        private readonly Func<string, IEnumerable<object>> _entitySet;
        private readonly object _gate = new object();
        private HttpListener _listener;

        /// <param name="prefix">The listener prefix, e.g. "http://localhost:8733/RationCard/DataService.svc/".</param>
        /// <param name="entitySet">The current rows of the named entity set, or null when there is no such set.</param>
        public ODataFeedServer(string prefix, Func<string, IEnumerable<object>> entitySet)
        {
            if (prefix == null) throw new ArgumentNullException("prefix");
            if (entitySet == null) throw new ArgumentNullException("entitySet");
            _prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            _entitySet = entitySet;
            int scheme = _prefix.IndexOf("://", StringComparison.Ordinal);
            int slash = _prefix.IndexOf('/', scheme < 0 ? 0 : scheme + 3);
            _basePath = slash < 0 ? "/" : _prefix.Substring(slash);
        }

        /// <summary>Starts listening; each request is answered on a thread-pool thread.</summary>
        public void Start()
        {
            lock (_gate)
            {
                if (_listener != null) return;
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add(_prefix);
                listener.Start();
                _listener = listener;
                new Thread(() => Listen(listener)) { IsBackground = true, Name = "ODataFeedServer" }.Start();
            }
        }

        public void Stop()
        {
            HttpListener listener;
            lock (_gate)
            {
                listener = _listener;
                _listener = null;
            }
            if (listener == null) return;
            try { listener.Stop(); listener.Close(); }
            catch (ObjectDisposedException) { }
        }

        private void Listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException) { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                Reply reply;
                try { reply = Process(context.Request); }
                catch (ODataException ex) { reply = ErrorReply(ex.Status, ex.Message); }
                catch (Exception ex) { reply = ErrorReply(500, ex.GetType().Name + ": " + ex.Message); }
                response.StatusCode = reply.Status;
                response.ContentType = reply.ContentType;
                response.AddHeader("DataServiceVersion", "1.0;");
                response.AddHeader("Cache-Control", "no-cache");
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            }
            catch (Exception) { } // the client went away
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        private Reply Process(HttpListenerRequest request)
        {
            // Only GET is answered here. WCF Data Services also takes POST, PUT, MERGE and DELETE
            // for inserts, updates and deletes when the service's access rules allow them.
            if (request.HttpMethod != "GET") throw new ODataException(405, "This data service is read-only: only GET is supported.");
            string raw = request.RawUrl ?? "/";
            if (raw.StartsWith("http", StringComparison.OrdinalIgnoreCase)) raw = new Uri(raw).PathAndQuery;
            int q = raw.IndexOf('?');
            string path = Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q));
            Dictionary<string, string> query = ParseQuery(q < 0 ? "" : raw.Substring(q + 1));
            string root = request.Url.GetLeftPart(UriPartial.Authority) + _basePath;
            string rel, text;
            if (path.StartsWith(_basePath, StringComparison.OrdinalIgnoreCase)) rel = path.Substring(_basePath.Length).Trim('/');
            else if (string.Equals(path + "/", _basePath, StringComparison.OrdinalIgnoreCase)) rel = "";
            else throw new ODataException(404, "Resource not found: '" + path + "'.");

            int paren = rel.IndexOf('(');
            if (paren >= 0) // the client asks for Set()
            {
                // Only empty parentheses are accepted, so an entry addressed by its key, such as
                // Set(5), gets 400 here. WCF Data Services returns that single entry.
                if (rel.Substring(paren) != "()") throw new ODataException(400, "Bad segment '" + rel + "'.");
                rel = rel.Substring(0, paren);
            }
            // The service root, $metadata, $batch and navigation paths such as Set(1)/Items all
            // give 404 here. WCF Data Services answers the root with a service document and
            // $metadata with the model's CSDL.
            IEnumerable<object> source = rel.Length == 0 || rel.IndexOf('/') >= 0 || rel[0] == '$' ? null : _entitySet(rel);
            if (source == null) throw new ODataException(404, "Resource not found for the segment '" + rel + "'.");
            List<object> rows = source.Where(r => r != null).ToList();
            if (query.TryGetValue("$filter", out text) && text.Trim().Length > 0)
            {
                Func<object, object> predicate = new Parser(text).ParseFilter();
                rows = rows.Where(r => IsTrue(predicate(r))).ToList();
            }
            if (query.TryGetValue("$orderby", out text) && text.Trim().Length > 0)
            {
                IOrderedEnumerable<object> sorted = null;
                IComparer<object> comparer = Comparer<object>.Create(SortCompare);
                foreach (Tuple<Func<object, object>, bool> k in new Parser(text).ParseOrderBy())
                {
                    if (sorted == null) sorted = k.Item2 ? rows.OrderByDescending(k.Item1, comparer) : rows.OrderBy(k.Item1, comparer);
                    else sorted = k.Item2 ? sorted.ThenByDescending(k.Item1, comparer) : sorted.ThenBy(k.Item1, comparer);
                }
                rows = sorted.ToList();
            }
            // WCF Data Services honours $inlinecount and refuses unrecognised $ options with 400.
            // This server accepts them without effect.
            int skip = QueryInt(query, "$skip"), top = QueryInt(query, "$top");
            if (skip > 0) rows = rows.Skip(skip).ToList();
            if (top >= 0) rows = rows.Take(top).ToList();
            return new Reply(200, AtomType, WriteXml(w => WriteFeed(w, root, rel, rows)));
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (string part in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                string name = Uri.UnescapeDataString((eq < 0 ? part : part.Substring(0, eq)).Replace('+', ' '));
                result[name] = eq < 0 ? "" : Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
            }
            return result;
        }

        private static int QueryInt(Dictionary<string, string> query, string name)
        {
            string text;
            int value;
            if (!query.TryGetValue(name, out text)) return -1;
            if (!int.TryParse(text, NumberStyles.None, Inv, out value)) throw new ODataException(400, "Bad value for " + name + ": '" + text + "'.");
            return value;
        }

        // ---- Atom and XML writing ----

        private static byte[] WriteXml(Action<XmlWriter> write)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    w.WriteStartDocument(true);
                    write(w);
                    w.WriteEndDocument();
                }
                return stream.ToArray();
            }
        }

        /// <summary>Starts an element with attributes given as name, value pairs; a name may have the prefix m:, xml: or xmlns:.</summary>
        private static void Open(XmlWriter w, string name, string ns, params string[] attributes)
        {
            w.WriteStartElement(name, ns);
            for (int i = 0; i < attributes.Length; i += 2)
            {
                string[] parts = attributes[i].Split(':');
                if (parts.Length == 1) w.WriteAttributeString(parts[0], attributes[i + 1]);
                else w.WriteAttributeString(parts[0], parts[1], parts[0] == "m" ? NsM : null, attributes[i + 1]);
            }
        }

        private static void Leaf(XmlWriter w, string name, string ns, string text, params string[] attributes)
        {
            Open(w, name, ns, attributes);
            if (text != null) w.WriteString(text);
            w.WriteEndElement();
        }

        private static void Close(XmlWriter w, int count)
        {
            for (int i = 0; i < count; i++) w.WriteEndElement();
        }

        private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", Inv);

        private static void WriteFeed(XmlWriter w, string root, string set, List<object> rows)
        {
            Open(w, "feed", NsAtom, "xml:base", root, "xmlns:d", NsD, "xmlns:m", NsM);
            Leaf(w, "title", NsAtom, set, "type", "text");
            Leaf(w, "id", NsAtom, root + set);
            Leaf(w, "updated", NsAtom, Now());
            Leaf(w, "link", NsAtom, null, "rel", "self", "title", set, "href", set);
            foreach (object row in rows) WriteEntry(w, root, set, row);
            Close(w, 1);
        }

        private static void WriteEntry(XmlWriter w, string root, string set, object row)
        {
            Type type = row.GetType();
            string href = set + "(" + KeyString(row) + ")";
            Open(w, "entry", NsAtom);
            Leaf(w, "id", NsAtom, root + href);
            Leaf(w, "title", NsAtom, null, "type", "text");
            Leaf(w, "updated", NsAtom, Now());
            Open(w, "author", NsAtom);
            Leaf(w, "name", NsAtom, null);
            Close(w, 1);
            Leaf(w, "link", NsAtom, null, "rel", "edit", "title", type.Name, "href", href);
            Leaf(w, "category", NsAtom, null, "term", type.FullName, "scheme", NsScheme);
            Open(w, "content", NsAtom, "type", "application/xml");
            Open(w, "properties", NsM);
            foreach (PropertyInfo p in Properties(type))
            {
                object value = p.GetValue(row, null);
                string edm = EdmType(p.PropertyType);
                Open(w, p.Name, NsD);
                if (edm != "Edm.String") w.WriteAttributeString("type", NsM, edm);
                if (value == null) w.WriteAttributeString("null", NsM, "true");
                else w.WriteString(FormatValue(value));
                w.WriteEndElement();
            }
            Close(w, 3);
        }

        private static string FormatValue(object v)
        {
            if (v is string || v is char) return XmlSafe(v.ToString());
            if (v is bool) return (bool)v ? "true" : "false";
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff", Inv);
            if (v is DateTimeOffset) return XmlConvert.ToString((DateTimeOffset)v);
            if (v is TimeSpan) return XmlConvert.ToString((TimeSpan)v);
            if (v is double) return XmlConvert.ToString((double)v);
            if (v is float) return XmlConvert.ToString((float)v);
            if (v is decimal) return XmlConvert.ToString((decimal)v);
            if (v is byte[]) return Convert.ToBase64String((byte[])v);
            if (v is Enum) return Convert.ToInt64(v, Inv).ToString(Inv);
            return Convert.ToString(v, Inv);
        }

        /// <summary>The string without the characters that XML cannot carry.</summary>
        private static string XmlSafe(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (char.IsHighSurrogate(c) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1])) sb.Append(c).Append(s[++i]);
                else if (c == '\t' || c == '\n' || c == '\r' || (c >= 0x20 && c <= 0xFFFD && !char.IsSurrogate(c))) sb.Append(c);
            }
            return sb.Length == s.Length ? s : sb.ToString();
        }

        private static Reply ErrorReply(int status, string message)
        {
            return new Reply(status, XmlType, WriteXml(w =>
            {
                Open(w, "error", NsM);
                Leaf(w, "code", NsM, "");
                Leaf(w, "message", NsM, XmlSafe(message), "xml:lang", "en-US");
                Close(w, 1);
            }));
        }

        // ---- entity types: properties and keys ----

        private static PropertyInfo[] Properties(Type type)
        {
            return PropertyCache.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && EdmType(p.PropertyType) != null).ToArray());
        }

        private static string EdmType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            string edm;
            return EdmTypes.TryGetValue(type.IsEnum ? Enum.GetUnderlyingType(type) : type, out edm) ? edm : null;
        }

        private static object MemberValue(object row, string name)
        {
            PropertyInfo p = MemberCache.GetOrAdd(Tuple.Create(row.GetType(), name), k => k.Item1.GetProperty(k.Item2, BindingFlags.Public | BindingFlags.Instance));
            if (p == null) throw new ODataException(400, "No property '" + name + "' on type '" + row.GetType().Name + "'.");
            return p.GetValue(row, null);
        }

        /// <summary>The names in the type's DataServiceKey attribute (found by name, so any version of the attribute works), else ID or TypeID.</summary>
        private static string[] KeyNames(Type type)
        {
            return KeyCache.GetOrAdd(type, t =>
            {
                foreach (object a in t.GetCustomAttributes(true).Where(a => a.GetType().Name == "DataServiceKeyAttribute"))
                {
                    PropertyInfo names = a.GetType().GetProperty("KeyNames");
                    IEnumerable<string> list = names == null ? null : names.GetValue(a, null) as IEnumerable<string>;
                    if (list != null) return list.ToArray();
                }
                PropertyInfo id = Properties(t).FirstOrDefault(p => string.Equals(p.Name, "ID", StringComparison.OrdinalIgnoreCase)
                                                                    || string.Equals(p.Name, t.Name + "ID", StringComparison.OrdinalIgnoreCase));
                return id == null ? new string[0] : new[] { id.Name };
            });
        }

        /// <summary>The key of a row as in a URI: 5, 'abc' or A=1,B=2.</summary>
        private static string KeyString(object row)
        {
            string[] names = KeyNames(row.GetType());
            if (names.Length == 1) return KeyLiteral(MemberValue(row, names[0]));
            return string.Join(",", names.Select(n => n + "=" + KeyLiteral(MemberValue(row, n))));
        }

        private static string KeyLiteral(object v)
        {
            if (v == null) return "null";
            if (v is string || v is char) return "'" + Uri.EscapeDataString(v.ToString().Replace("'", "''")) + "'";
            if (v is long) return v + "L";
            if (v is decimal) return FormatValue(v) + "M";
            if (v is DateTime) return "datetime'" + FormatValue(v) + "'";
            if (v is Guid) return "guid'" + v + "'";
            return FormatValue(v);
        }

        // ---- value semantics, shared by $filter and $orderby ----

        private static bool IsTrue(object value) => value is bool && (bool)value;

        private static bool IsFloating(object v) => v is double || v is float;

        private static bool IsNumeric(object v) => IsFloating(v) || v is decimal || v is int || v is long || v is short || v is byte
                                                   || v is sbyte || v is ushort || v is uint || v is ulong;

        /// <summary>Compares two non-null values (numbers across types, dates by their wall-clock time); null when they don't compare.</summary>
        private static int? CompareValues(object a, object b)
        {
            if (a is Enum) a = Convert.ToInt64(a, Inv);
            if (b is Enum) b = Convert.ToInt64(b, Inv);
            if (a is char) a = a.ToString();
            if (b is char) b = b.ToString();
            if (a is DateTimeOffset) a = ((DateTimeOffset)a).DateTime;
            if (b is DateTimeOffset) b = ((DateTimeOffset)b).DateTime;
            if (IsNumeric(a) && IsNumeric(b))
            {
                if (IsFloating(a) || IsFloating(b)) return Convert.ToDouble(a, Inv).CompareTo(Convert.ToDouble(b, Inv));
                return Convert.ToDecimal(a, Inv).CompareTo(Convert.ToDecimal(b, Inv));
            }
            if (a is string && b is string) return string.Compare((string)a, (string)b, StringComparison.OrdinalIgnoreCase);
            if (a is DateTime && b is DateTime) return ((DateTime)a).Ticks.CompareTo(((DateTime)b).Ticks);
            if (a is byte[] && b is byte[]) return StructuralComparisons.StructuralComparer.Compare(a, b);
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            return null;
        }

        /// <summary>Orders nulls first.</summary>
        private static int SortCompare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            return CompareValues(a, b) ?? string.CompareOrdinal(a.ToString(), b.ToString());
        }

        private sealed class Reply
        {
            public readonly int Status;
            public readonly string ContentType;
            public readonly byte[] Body;

            public Reply(int status, string contentType, byte[] body)
            {
                Status = status;
                ContentType = contentType;
                Body = body;
            }
        }

        private sealed class ODataException : Exception
        {
            public readonly int Status;

            public ODataException(int status, string message) : base(message)
            {
                Status = status;
            }
        }

        // ---- the $filter and $orderby parser: recursive descent to closures over a row ----

        private enum Tk { Word, Literal, Open, Close, Comma, End }

        private sealed class Token
        {
            public Tk Kind;
            public string Text;
            public object Value;
        }

        private sealed class Parser
        {
            /// <summary>The binary operators, loosest first.</summary>
            private static readonly string[][] Levels =
            {
                new[] { "or" }, new[] { "and" }, new[] { "eq", "ne", "gt", "ge", "lt", "le" }
            };
            private readonly string _text;
            private readonly List<Token> _tokens = new List<Token>();
            private int _pos;

            public Parser(string text)
            {
                _text = text;
                Lex();
            }

            private ODataException Error(string what) => new ODataException(400, "Syntax error: " + what + " in '" + _text + "'.");

            private void Add(Tk kind, string text, object value) => _tokens.Add(new Token { Kind = kind, Text = text, Value = value });

            private void Lex()
            {
                string s = _text;
                int i = 0;
                while (i < s.Length)
                {
                    char c = s[i];
                    int start = i;
                    int single = "(),".IndexOf(c);
                    if (char.IsWhiteSpace(c)) i++;
                    else if (single >= 0) { Add((Tk)(single + (int)Tk.Open), c.ToString(), null); i++; }
                    else if (c == '\'') Add(Tk.Literal, "'", ReadQuoted(s, ref i));
                    else if (char.IsDigit(c) || ((c == '-' || c == '.') && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                    {
                        for (i++; i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'); i++) { }
                        if (i + 1 < s.Length && (s[i] == 'E' || s[i] == 'e') && (char.IsDigit(s[i + 1]) || s[i + 1] == '+' || s[i + 1] == '-'))
                        {
                            for (i += 2; i < s.Length && char.IsDigit(s[i]); i++) { }
                        }
                        string number = s.Substring(start, i - start);
                        char suffix = i < s.Length && "LlMmDdFf".IndexOf(s[i]) >= 0 ? char.ToUpperInvariant(s[i++]) : ' ';
                        Add(Tk.Literal, number, ParseNumber(number, suffix));
                    }
                    else if (char.IsLetter(c) || c == '_' || c == '$')
                    {
                        while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '/' || s[i] == '.')) i++;
                        string word = s.Substring(start, i - start);
                        if (i < s.Length && s[i] == '\'') Add(Tk.Literal, word, TypedLiteral(word, ReadQuoted(s, ref i)));
                        else Add(Tk.Word, word, null);
                    }
                    else throw Error("unexpected '" + c + "' at position " + i);
                }
                Add(Tk.End, "", null);
            }

            /// <summary>Reads a quoted string from s[i] == '\'', with '' for a quote.</summary>
            private string ReadQuoted(string s, ref int i)
            {
                StringBuilder sb = new StringBuilder();
                for (i++; i < s.Length; i++)
                {
                    if (s[i] != '\'') sb.Append(s[i]);
                    else if (i + 1 < s.Length && s[i + 1] == '\'') sb.Append(s[i++]);
                    else { i++; return sb.ToString(); }
                }
                throw Error("unterminated string");
            }

            private object ParseNumber(string n, char suffix)
            {
                try
                {
                    int i;
                    if (suffix == 'L') return long.Parse(n, NumberStyles.AllowLeadingSign, Inv);
                    if (suffix == 'M' || (suffix == ' ' && n.IndexOf('.') >= 0 && n.IndexOfAny(new[] { 'E', 'e' }) < 0)) return decimal.Parse(n, NumberStyles.Float, Inv);
                    if (suffix == 'F') return float.Parse(n, NumberStyles.Float, Inv);
                    if (suffix == 'D' || n.IndexOfAny(new[] { '.', 'E', 'e' }) >= 0) return double.Parse(n, NumberStyles.Float, Inv);
                    if (int.TryParse(n, NumberStyles.AllowLeadingSign, Inv, out i)) return i;
                    return long.Parse(n, NumberStyles.AllowLeadingSign, Inv);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    throw Error("bad number '" + n + "'");
                }
            }

            /// <summary>
            /// Only the datetime'…' prefix is read, and anything else gives 400. WCF Data Services
            /// also accepts guid'…', X'…', binary'…', datetimeoffset'…' and time'…'. Guid keys are
            /// written as guid'…' in entry links, but such a literal cannot be used in a $filter
            /// here.
            /// </summary>
            private object TypedLiteral(string type, string body)
            {
                try
                {
                    switch (type.ToLowerInvariant())
                    {
                        case "datetime": return XmlConvert.ToDateTimeOffset(body).DateTime; // the wall-clock time as written, whatever its offset
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException) { }
                throw Error("bad literal " + type + "'" + body + "'");
            }

            private Token Peek => _tokens[_pos];

            private bool IsWord(params string[] words) => Peek.Kind == Tk.Word && words.Contains(Peek.Text);

            private bool Accept(string word) => IsWord(word) && ++_pos > 0;

            private bool Accept(Tk kind) => Peek.Kind == kind && ++_pos > 0;

            private void Expect(Tk kind)
            {
                if (!Accept(kind)) throw Error(Peek.Kind == Tk.End ? "unexpected end" : "unexpected '" + Peek.Text + "'");
            }

            public Func<object, object> ParseFilter()
            {
                Func<object, object> e = ParseBinary(0);
                Expect(Tk.End);
                return e;
            }

            /// <summary>$orderby: the expressions, each with true for descending.</summary>
            public List<Tuple<Func<object, object>, bool>> ParseOrderBy()
            {
                List<Tuple<Func<object, object>, bool>> keys = new List<Tuple<Func<object, object>, bool>>();
                do
                {
                    Func<object, object> e = ParseBinary(0);
                    bool desc = Accept("desc");
                    if (!desc) Accept("asc");
                    keys.Add(Tuple.Create(e, desc));
                } while (Accept(Tk.Comma));
                Expect(Tk.End);
                return keys;
            }

            /// <summary>
            /// Only or, and and the six comparisons exist here. The OData arithmetic operators add,
            /// sub, mul, div and mod, which WCF Data Services supports, leave tokens that
            /// ParseFilter's Expect(Tk.End) rejects with 400. Because all six comparisons share one
            /// level, a eq b eq c groups as (a eq b) eq c.
            /// </summary>
            private Func<object, object> ParseBinary(int level)
            {
                if (level == Levels.Length) return ParseUnary();
                Func<object, object> left = ParseBinary(level + 1);
                while (IsWord(Levels[level]))
                {
                    string op = _tokens[_pos++].Text;
                    Func<object, object> a = left, b = ParseBinary(level + 1);
                    if (op == "or") left = r => IsTrue(a(r)) || IsTrue(b(r));
                    else if (op == "and") left = r => IsTrue(a(r)) && IsTrue(b(r));
                    else left = r => Compare(op, a(r), b(r));
                }
                return left;
            }

            private Func<object, object> ParseUnary()
            {
                if (Accept("not"))
                {
                    Func<object, object> a = ParseUnary();
                    return r => !IsTrue(a(r));
                }
                return ParsePrimary();
            }

            private Func<object, object> ParsePrimary()
            {
                Token t = _tokens[_pos++];
                if (t.Kind == Tk.Literal) return r => t.Value;
                if (t.Kind == Tk.Open)
                {
                    Func<object, object> inner = ParseBinary(0);
                    Expect(Tk.Close);
                    return inner;
                }
                if (t.Kind != Tk.Word) throw Error(t.Kind == Tk.End ? "unexpected end" : "unexpected '" + t.Text + "'");
                if (t.Text == "true" || t.Text == "false") return r => t.Text == "true";
                if (t.Text == "null") return r => null;
                if (Accept(Tk.Open)) // a function call
                {
                    List<Func<object, object>> args = new List<Func<object, object>>();
                    if (!Accept(Tk.Close))
                    {
                        do { args.Add(ParseBinary(0)); } while (Accept(Tk.Comma));
                        Expect(Tk.Close);
                    }
                    Func<object[], object> f = Function(t.Text, args.Count);
                    return r => f(args.Select(arg => arg(r)).ToArray());
                }
                string[] path = t.Text.Split('/'); // a property, or a path of them
                return r =>
                {
                    object current = r;
                    for (int k = 0; k < path.Length && current != null; k++) current = MemberValue(current, path[k]);
                    return current;
                };
            }

            /// <summary>
            /// Only substringof, startswith and endswith are known here, and they compare ignoring
            /// case. Any other name or argument count gives 400, including OData v1 functions that
            /// WCF Data Services supports, such as length, tolower, indexof, replace, year and
            /// round.
            /// </summary>
            private Func<object[], object> Function(string name, int count)
            {
                StringComparison cmp = StringComparison.OrdinalIgnoreCase;
                Func<object, string> s = v => v == null ? null : v as string ?? Convert.ToString(v, Inv);
                switch (name + "/" + count)
                {
                    case "substringof/2": return v => v[0] != null && v[1] != null && s(v[1]).IndexOf(s(v[0]), cmp) >= 0;
                    case "startswith/2": return v => v[0] != null && v[1] != null && s(v[0]).StartsWith(s(v[1]), cmp);
                    case "endswith/2": return v => v[0] != null && v[1] != null && s(v[0]).EndsWith(s(v[1]), cmp);
                }
                throw Error("unknown function " + name + " with " + count + " argument(s)");
            }

            /// <summary>eq and ne are true for null against null; gt, ge, lt and le are false against null.</summary>
            private static object Compare(string op, object a, object b)
            {
                if (a == null || b == null) return op == "eq" ? a == b : op == "ne" && a != b;
                int? c = CompareValues(a, b);
                if (c == null)
                {
                    if (op == "eq" || op == "ne") return (op == "eq") == Equals(a, b);
                    throw new ODataException(400, "Cannot compare " + a.GetType().Name + " with " + b.GetType().Name + " by '" + op + "'.");
                }
                switch (op)
                {
                    case "eq": return c == 0;
                    case "ne": return c != 0;
                    case "gt": return c > 0;
                    case "ge": return c >= 0;
                    case "lt": return c < 0;
                    default: return c <= 0;
                }
            }
        }
    }
}
