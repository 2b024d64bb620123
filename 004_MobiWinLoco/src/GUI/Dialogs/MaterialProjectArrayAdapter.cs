/*
 * Shows each project in a spinner or list by its name, using the generic text adapter with a name
 * selector.
 */
using System.Collections.Generic;

using Android.Content;

using FenreTor.AppService.MaterialLoadServiceConsumer;

namespace MobiWinLoco.GUI.Dialogs
{
    public class MaterialProjectArrayAdapter : TextArrayAdapter<ProjectModel>
    {
        public MaterialProjectArrayAdapter(Context context, List<ProjectModel> projects)
            : base(context, projects, p => p.Name)
        {
        }
    }
}
