// Stand-in for Android.Views and Android.Widget (not the real framework)
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Gone = 8 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        internal string Kind;
        public Context Context { get; }
        public int Id { get; set; } = -1;
        internal string IdName => Context.D.Res.Name(Id);
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public View FindViewById(int id) => Find(v => v.Id == id);

        internal View Find(Func<View, bool> match) =>
            match(this) ? this : Children.Select(c => c.Find(match)).FirstOrDefault(f => f != null);

        internal virtual IEnumerable<View> Children => Enumerable.Empty<View>();
        internal virtual string Describe() => null;

        // The texts a user sees in this view and its visible children (how a list row reads).
        internal string Texts() => Visibility != ViewStates.Visible ? "" :
            string.Join(" ", new[] { (this as Android.Widget.TextView)?.Text }.Concat(Children.Select(c => c.Texts())).Where(s => !string.IsNullOrEmpty(s)));
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        /// <summary>
        /// There is no check that the child already has a parent, unlike Android, which throws
        /// IllegalStateException in that case.
        /// </summary>
        public void AddView(View child) => children.Add(child);
        internal override IEnumerable<View> Children => children;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context context;
        private LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = context.D.Res.Inflate(context, resource);
            if (!attachToRoot) return view;
            // With attachToRoot true and a null root this throws here, while Android ignores
            // attachToRoot when root is null and returns the inflated view.
            root.AddView(view);
            return root;
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu { }

    internal class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }
    }

    internal class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
    }

    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        public void Inflate(int menuRes, IMenu menu) => context.D.Res.InflateMenu(menuRes, (Menu)menu);
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        private string text = "";

        public TextView(Context context) : base(context) { }

        public string Text { get => text; set { text = value ?? ""; Error = null; } }
        public string Error { get; set; }
        /// <summary>
        /// The icon argument is ignored here, where Android draws it with the error message.
        /// </summary>
        public void SetError(string error, Drawable icon) => Error = error;
        /// <summary>
        /// Empty body: Android sets the drawables beside the text from these resource ids, with 0
        /// meaning none.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        internal override string Describe() => $"\"{Text}\"" + (Error != null ? $" error=\"{Error}\"" : "");
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        private BaseAdapter adapter;

        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public int Count => adapter?.Count ?? 0;
        public int SelectedItemPosition { get; protected set; } = -1;

        public BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null) adapter.Changed -= DataSetChanged;
                adapter = value;
                if (adapter != null) adapter.Changed += DataSetChanged;
                DataSetChanged();
            }
        }

        public virtual void SetSelection(int position) => SelectedItemPosition = position;
        protected virtual void DataSetChanged() { }

        public bool PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
            return ItemClick != null;
        }

        protected void OnItemSelected(int position) =>
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position));

        internal string Row(int position, bool dropDown = false)
        {
            var row = dropDown ? adapter.GetDropDownView(position, null, this) : adapter.GetView(position, null, this);
            return row.Texts() + (row.Selected ? " (selected)" : "");
        }

        internal string Rows(bool dropDown) => "[" + string.Join("; ", Enumerable.Range(0, Count).Select(i => $"{i}: {Row(i, dropDown)}")) + "]";

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(int position) : base(position) { }
        }
    }

    // Reports a changed selection (also the first one after the adapter is set) from the UI thread, as a layout pass does.
    public class Spinner : AdapterView
    {
        private int reported = -1;

        public Spinner(Context context) : base(context) { }

        public override void SetSelection(int position)
        {
            base.SetSelection(position);
            DataSetChanged();
        }

        protected override void DataSetChanged()
        {
            SelectedItemPosition = Count == 0 ? -1 : Math.Clamp(SelectedItemPosition, 0, Count - 1);
            Context.D.Looper.Post(() =>
            {
                if (SelectedItemPosition == reported) return;
                reported = SelectedItemPosition;
                if (reported >= 0) OnItemSelected(reported);
            });
        }

        internal override string Describe() => SelectedItemPosition < 0 ? "(empty)" : $"\"{Row(SelectedItemPosition)}\" items={Rows(true)}";
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }
        internal override string Describe() => "items=" + Rows(false);
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        internal event Action Changed;

        public abstract int Count { get; }
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class ArrayAdapter : BaseAdapter
    {
        private readonly int resource;
        private int dropDownResource;

        protected ArrayAdapter(Context context, int resource) { Context = context; this.resource = dropDownResource = resource; }

        public Context Context { get; }
        internal abstract object ItemAt(int position);
        public void SetDropDownViewResource(int resource) => dropDownResource = resource;
        public override View GetView(int position, View convertView, ViewGroup parent) => Row(resource, position, convertView, parent);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Row(dropDownResource, position, convertView, parent);

        private View Row(int layout, int position, View convertView, ViewGroup parent)
        {
            // When the row's root is not a TextView, this falls back to its Text1 child; Android's
            // ArrayAdapter built without a field id throws IllegalStateException instead.
            var view = convertView ?? LayoutInflater.From(Context).Inflate(layout, parent, false);
            (view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1)).Text = ItemAt(position)?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        private readonly IList<T> items;

        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource) { items = objects; }

        public override int Count => items.Count;
        public T GetItem(int position) => items[position];
        internal override object ItemAt(int position) => items[position];
    }

    public enum ToastLength { Long = 1 }

    public class Toast : Java.Lang.Object
    {
        private readonly Context context;
        private readonly string text;

        private Toast(Context context, string text) { this.context = context; this.text = text; }

        /// <summary>
        /// The duration is ignored here; Android uses it for how long the toast stays on screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text);
        public void Show() => context.D.Toast(text);
    }
}
