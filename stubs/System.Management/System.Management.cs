// Stand-in for System.Management (Windows WMI), which Mono does not implement. Same identity as Mono's copy
// (4.0.0.0, neutral, token b03f5f7f11d50a3a), so a folder in MONO_PATH holding it wins over the GAC.
// Only what ST32PortScanner calls: a Win32_PnPEntity query answered from the serial ports of the simulated
// transmitter, i.e. every entry named COM<n> in the current directory (a link to a pty) whose target exists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Management
{
    public class ManagementPath
    {
        public ManagementPath(string path) { Path = path; }

        public string Path { get; set; }
    }

    public class ManagementScope
    {
        public ManagementPath Path { get; set; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string query) { QueryString = query; }

        public string QueryString { get; set; }
    }

    public class SelectQuery : ObjectQuery
    {
        public SelectQuery(string query) : base(query) { }
    }

    public class PropertyData
    {
        internal PropertyData(object value) { Value = value; }

        public object Value { get; private set; }
    }

    public class PropertyDataCollection
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public PropertyData this[string propertyName]
        {
            get { return new PropertyData(Values[propertyName]); }
        }
    }

    public class ManagementBaseObject
    {
        readonly PropertyDataCollection properties = new PropertyDataCollection();

        public PropertyDataCollection Properties { get { return properties; } }

        public object this[string propertyName] { get { return properties[propertyName].Value; } }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection : IEnumerable
    {
        internal readonly List<ManagementBaseObject> Items = new List<ManagementBaseObject>();

        public ManagementObjectEnumerator GetEnumerator() { return new ManagementObjectEnumerator(Items.GetEnumerator()); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            List<ManagementBaseObject>.Enumerator items;

            internal ManagementObjectEnumerator(List<ManagementBaseObject>.Enumerator items) { this.items = items; }

            public ManagementBaseObject Current { get { return items.Current; } }

            object IEnumerator.Current { get { return items.Current; } }

            public bool MoveNext() { return items.MoveNext(); }

            public void Reset() { throw new NotSupportedException(); }

            public void Dispose() { }
        }
    }

    public class ManagementObjectSearcher
    {
        static readonly Regex Wql = new Regex(@"^\s*SELECT\s+.+?\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s+LIKE\s+([""'])(.*)\3)?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        readonly ObjectQuery query;

        [DllImport("libc")]
        static extern int access(string path, int mode);

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) { this.query = query; }

        public ManagementObjectCollection Get()
        {
            Match m = Wql.Match(query.QueryString);
            if (!m.Success)
                throw new NotSupportedException("Query not supported by the System.Management stand-in: " + query.QueryString);

            var result = new ManagementObjectCollection();
            if (!m.Groups[1].Value.Equals("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase))
                return result;

            Regex like = m.Groups[2].Success ? LikeToRegex(m.Groups[4].Value) : null;
            var ports = new SortedDictionary<int, string>();
            foreach (string path in Directory.GetFileSystemEntries(Environment.CurrentDirectory, "COM*"))
            {
                string name = Path.GetFileName(path);
                // access() follows the link, so a link whose pty is gone is left out.
                if (Regex.IsMatch(name, @"^COM\d+$") && access(path, 0) == 0)
                    ports[int.Parse(name.Substring(3))] = path;
            }

            foreach (var port in ports)
            {
                var item = new ManagementObject();
                item.Properties.Values["Caption"] = "STM32 Virtual COM Port (COM" + port.Key + ")";
                item.Properties.Values["PNPDeviceID"] = port.Value;
                if (like == null || (item.Properties.Values.ContainsKey(m.Groups[2].Value) && like.IsMatch(item[m.Groups[2].Value].ToString())))
                    result.Items.Add(item);
            }
            return result;
        }

        // WQL LIKE: % any text, _ one character, [set] or [^set] one character of a set; case-insensitive.
        static Regex LikeToRegex(string pattern)
        {
            var rx = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int close = c == '[' ? pattern.IndexOf(']', i + 1) : -1;
                if (c == '%')
                    rx.Append(".*");
                else if (c == '_')
                    rx.Append('.');
                else if (close > i)
                {
                    rx.Append('[').Append(pattern.Substring(i + 1, close - i - 1).Replace("\\", "\\\\")).Append(']');
                    i = close;
                }
                else
                    rx.Append(Regex.Escape(c.ToString()));
            }
            return new Regex(rx.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
