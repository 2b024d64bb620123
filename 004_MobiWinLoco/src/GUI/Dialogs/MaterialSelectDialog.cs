/*
 * Lets the user pick a material from the given list and type an amount. It then hands the caller a
 * MaterialLoadModel holding the selected item's MaterialValue and the parsed amount. The negative
 * button and a cancel both pass a null model and differ only in the response value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MobiWinLoco.Data;

using FenreTor.Apps.PlatformHandler;
using FenreTor.AppService.PositionServiceConsumer;

namespace MobiWinLoco.GUI.Dialogs
{
    public class MaterialSelectDialog : DialogBase
    {
        private Action<eDialogResponse, MaterialLoadModel> actionSelectedMaterial;
        private List<MobiWinLocoSettings.ButtonMaterial> selectableMaterials;

        public MaterialSelectDialog(List<MobiWinLocoSettings.ButtonMaterial> selectableMaterials, string title, string positiveButtonText, string negativeButtonText, Action<eDialogResponse, MaterialLoadModel> actionSelectedMaterial)
            : base(title, null, null, positiveButtonText, negativeButtonText, null)
        {
            this.actionSelectedMaterial = actionSelectedMaterial;
            this.selectableMaterials = selectableMaterials;
            // Cancelable, so back-press or an outside touch reaches OnCancel and reports
            // Cancelled.
            Cancelable = true;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_material, null);

            var spMaterial = view.FindViewById<Spinner>(Resource.Id.spMaterial);
            var etAmount = view.FindViewById<EditText>(Resource.Id.etAmount);
            MaterialArrayAdapter materialAdapter = new MaterialArrayAdapter(Activity, selectableMaterials);

            spMaterial.Adapter = materialAdapter;

            builder.SetView(view);

            if (PositiveButtonText != null && PositiveButtonText != "")
            {
                builder.SetPositiveButton(PositiveButtonText, (sender, e) =>
                {
                    // Parsed with the invariant culture, so "12.5" gives 12.5 while "12,5" or an
                    // empty field leaves the amount at 0. No range check is made here.
                    double amount = 0;
                    double.TryParse(etAmount.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out amount);

                    var materialLoad = new MaterialLoadModel
                    {
                        Material = materialAdapter.GetItemAtPosition(spMaterial.SelectedItemPosition).MaterialValue,
                        Amount = amount
                    };

                    actionSelectedMaterial(eDialogResponse.Positive, materialLoad);
                });
            }

            if (NegativeButtonText != null && NegativeButtonText != "")
            {
                builder.SetNegativeButton(NegativeButtonText, (sender, e) =>
                {
                    actionSelectedMaterial(eDialogResponse.Negative, null);
                });
            }

            builder.SetTitle(Title);
            return builder.Create();
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            actionSelectedMaterial(eDialogResponse.Cancelled, null);
            base.OnCancel(dialog);
        }
    }
}
