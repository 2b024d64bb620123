/*
 * Wraps the platform array adapter so that the closed spinner view and its drop-down rows both
 * take their text from a function the caller passes in.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

namespace MobiWinLoco.GUI.Dialogs
{
    /// <summary>
    /// Spinner and list adapter that shows one text for each item.
    /// </summary>
    public class TextArrayAdapter<T> : ArrayAdapter<T>
    {
        /// <summary>
        /// Maps an item to the text its row shows; it is applied again every time a row view is
        /// produced.
        /// </summary>
        private readonly Func<T, string> itemText;

        public TextArrayAdapter(Context context, IList<T> items, Func<T, string> itemText)
            : base(context, Android.Resource.Layout.SimpleSpinnerItem, items)
        {
            this.itemText = itemText;
        }

        public T GetItemAtPosition(int position)
        {
            return GetItem(position);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The cast holds because the root of the simple spinner item layout is a text view;
            // the base adapter's own text is then overwritten.
            return WithItemText((TextView)base.GetView(position, convertView, parent), position);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return WithItemText((TextView)base.GetDropDownView(position, convertView, parent), position);
        }

        private TextView WithItemText(TextView view, int position)
        {
            // Runs for every row, so a recycled view always shows its new item's text.
            view.Text = itemText(GetItem(position));
            return view;
        }
    }
}
