// Stand-in for Android's resource system (not the real framework): reads the app's Resource class, Resources/ and AndroidManifest.xml
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Resources = Android.Content.Res.Resources;

namespace Android
{
    // Ids get names through the app's Resource class (nested Id, Layout, String, ... classes of int constants).
    internal class Res
    {
        private static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        private static readonly Type[] ViewTypes = typeof(View).Assembly.GetTypes()
            .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(new[] { typeof(Context) }) != null).ToArray();

        private readonly string dir;
        private readonly Dictionary<(string Kind, int Id), string> names = new Dictionary<(string, int), string>();
        private readonly Dictionary<(string Kind, string Name), int> ids = new Dictionary<(string, string), int>();
        private readonly Dictionary<string, XElement> values = new Dictionary<string, XElement>();
        private int nextId = 0x7e000000;

        public Res(Assembly app)
        {
            Add("id", "home", Resource.Id.Home);
            Add("id", "text1", Resource.Id.Text1);
            var resource = app?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            foreach (var kind in resource?.GetNestedTypes() ?? new Type[0])
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    Add(kind.Name.ToLowerInvariant(), field.Name, (int)field.GetValue(null));
            dir = app == null ? null : Path.Combine(Path.GetDirectoryName(app.Location), "Resources");
            // Only the unqualified values folder is read, so values-xx variants that Android picks
            // by configuration are never used.
            if (dir != null && Directory.Exists(Path.Combine(dir, "values")))
                foreach (var file in Directory.GetFiles(Path.Combine(dir, "values"), "*.xml"))
                    foreach (var e in XElement.Load(file).Elements().Where(e => e.Attribute("name") != null))
                        values[e.Name.LocalName + "/" + (string)e.Attribute("name")] = e;
        }

        private void Add(string kind, string name, int id) { names[(kind, id)] = name; ids[(kind, name)] = id; }

        public string Name(int id, string kind = "id") { lock (names) return names.GetValueOrDefault((kind, id)); }

        private string Need(int id, string kind) => Name(id, kind) ?? throw new Resources.NotFoundException($"{kind} resource ID #0x{id:x}");

        public int IdFor(string name)
        {
            lock (names)
            {
                // A name missing from the app's Resource class gets the next free number, first
                // 0x7e000000, then 0x7e000001; on Android every id is assigned at build time.
                if (!ids.TryGetValue(("id", name), out int id)) Add("id", name, id = nextId++);
                return id;
            }
        }

        private XElement ValueOf(string kind, string name) =>
            values.GetValueOrDefault(kind + "/" + name) ?? throw new Resources.NotFoundException($"no <{kind} name=\"{name}\"> in Resources/values");

        private static string Unescape(string s) => Regex.Replace(s.Trim().Trim('"'), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);

        public string Value(int id, string kind) => Unescape(ValueOf(kind, Need(id, kind)).Value);

        public int Color(int id)
        {
            string hex = ValueOf("color", Need(id, "color")).Value.Trim().TrimStart('#');
            return (int)Convert.ToUInt32(hex.Length == 6 ? "FF" + hex : hex, 16);
        }

        // An attribute value: @string/x from the values, anything else as written.
        public string Text(string value) => value != null && value.StartsWith("@string/") ? Unescape(ValueOf("string", value.Substring(8)).Value) : value;

        private XElement Load(string kind, string name)
        {
            string file = Path.Combine(dir ?? "", kind, name + ".xml");
            return File.Exists(file) ? XElement.Load(file) : throw new Resources.NotFoundException("no resource file " + file);
        }

        public View Inflate(Context context, int layoutId) =>
            layoutId >> 24 == 0x01 ? new TextView(context) { Id = Resource.Id.Text1 } : Build(context, Load("layout", Need(layoutId, "layout")));

        private View Build(Context context, XElement e)
        {
            string tag = e.Name.LocalName, simple = tag.Substring(tag.LastIndexOf('.') + 1);
            var type = ViewTypes.Where(t => simple.EndsWith(t.Name)).OrderByDescending(t => t.Name.Length).FirstOrDefault();
            if (type == null || e.HasElements && !typeof(ViewGroup).IsAssignableFrom(type)) type = e.HasElements ? typeof(ViewGroup) : typeof(View);
            var view = (View)Activator.CreateInstance(type, context);
            view.Kind = simple;
            // Only id, visibility and text are applied; Android's inflater also applies layout
            // parameters, styles and every other attribute.
            foreach (var a in e.Attributes().Where(a => a.Name.Namespace == A))
            {
                switch (a.Name.LocalName)
                {
                    case "id": view.Id = IdFor(a.Value.Split('/').Last()); break;
                    case "visibility": view.Visibility = Enum.Parse<ViewStates>(a.Value, true); break;
                    case "text" when view is TextView t: t.Text = Text(a.Value); break;
                }
            }
            if (view is ViewGroup group)
                foreach (var child in e.Elements()) group.AddView(Build(context, child));
            return view;
        }

        public void InflateMenu(int menuRes, Menu menu)
        {
            foreach (var item in Load("menu", Need(menuRes, "menu")).Descendants("item"))
                menu.Items.Add(new MenuItem
                {
                    ItemId = IdFor(((string)item.Attribute(A + "id")).Split('/').Last()),
                    Title = Text((string)item.Attribute(A + "title"))
                });
        }
    }

    // package, versionCode, versionName, label and permissions of the app's AndroidManifest.xml (copied next to the app).
    internal class AppManifest
    {
        private static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        public readonly string Package = "stand.in.app", Label;
        public readonly int VersionCode = 1;
        private readonly HashSet<string> permissions;

        public AppManifest(Assembly app, Res res)
        {
            string file = app == null ? null : Path.Combine(Path.GetDirectoryName(app.Location), "AndroidManifest.xml");
            if (file == null || !File.Exists(file)) return;
            var x = XElement.Load(file);
            Package = (string)x.Attribute("package");
            VersionCode = (int?)x.Attribute(A + "versionCode") ?? 1;
            Label = res.Text((string)x.Element("application")?.Attribute(A + "label"));
            permissions = x.Elements("uses-permission").Select(e => (string)e.Attribute(A + "name")).ToHashSet();
        }

        public bool Declares(string permission) => permissions == null || permissions.Contains(permission);
    }
}
