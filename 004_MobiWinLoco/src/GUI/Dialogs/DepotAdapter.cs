using System.Collections.Generic;

using Android.Content;
using Android.Views;

using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.GUI.Dialogs
{
    /// <summary>
    /// Lists depots or distributors and marks the row last tapped; -1 while none is tapped.
    /// </summary>
    public class DepotAdapter : TextArrayAdapter<DepotModel>
    {
        public int SelectedItemPosition { get; set; } = -1;

        public DepotAdapter(Context context, List<DepotModel> depots)
            : base(context, depots, d => d.Name)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = base.GetView(position, convertView, parent);
            view.Selected = position == SelectedItemPosition;
            return view;
        }
    }
}
