/*
 * Shows each button material in a spinner or list by its display value, through the generic text
 * adapter's text function.
 */
using System.Collections.Generic;

using Android.Content;

using MobiWinLoco.Data;

namespace MobiWinLoco.GUI.Dialogs
{
    public class MaterialArrayAdapter : TextArrayAdapter<MobiWinLocoSettings.ButtonMaterial>
    {
        public MaterialArrayAdapter(Context context, List<MobiWinLocoSettings.ButtonMaterial> materials)
            : base(context, materials, m => m.DisplayValue)
        {
        }
    }
}
