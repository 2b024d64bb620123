/*
 * Collects a new material load: a material whose MaterialValue must be an integer load type id, an
 * amount and a maximum load. These go back to the caller as a MaterialLoadRequest. The last chosen
 * material position and max load text are stored in PlatformHandler config and restored the next
 * time the view is built. A caller can build the dialog with a ValidationFault to mark both number
 * fields with a message and a warning icon; the dialog itself reports values without checking
 * their ranges.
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
using FenreTor.AppService.MaterialLoadServiceConsumer;
using MobiWinLoco.General;

namespace MobiWinLoco.GUI.Dialogs
{
    public class NewMaterialSelectDialog : DialogBase
    {
        /* For controlling configuration gui behavior */
        public enum ValidationFault
        {
            None,
            /// <summary>
            /// Marks both fields with the must-be-larger-than-zero message.
            /// </summary>
            LargerThanZero,
            /// <summary>
            /// Marks both fields with the unreasonable-load message.
            /// </summary>
            UnreasonableValues
        }

        private List<MobiWinLocoSettings.ButtonMaterial> selectableMaterials;
        private Action<eDialogResponse, MaterialLoadRequest> actionSelectedMaterial;
        /// <summary>
        /// Fixed at construction and applied each time OnCreateDialog builds the view.
        /// </summary>
        private ValidationFault validationFault;

        public NewMaterialSelectDialog(List<MobiWinLocoSettings.ButtonMaterial> selectableMaterials, string title, string positiveButtonText, string negativeButtonText, ValidationFault validationFault, Action<eDialogResponse, MaterialLoadRequest> actionSelectedMaterial )
            : base(title, null, null, positiveButtonText, negativeButtonText, null)
        {
            this.selectableMaterials = selectableMaterials;
            this.actionSelectedMaterial = actionSelectedMaterial;
            this.validationFault = validationFault;
            Cancelable = true;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_material_new, null);

            var spMaterial = view.FindViewById<Spinner>(Resource.Id.spMaterial);
            MaterialArrayAdapter materialAdapter = new MaterialArrayAdapter(Activity, selectableMaterials);
            spMaterial.Adapter = materialAdapter;
            // Restores the position saved by the last positive click, or 0 when none is stored. It
            // is only an index, so if the list changes it points at whatever material now sits
            // there.
            spMaterial.SetSelection(AppSession.PlatformHandler.GetIntConfig("NewMaterialStoredMaterial", 0));

            var etAmount = view.FindViewById<EditText>(Resource.Id.etAmount);
            var etMaxLoad = view.FindViewById<EditText>(Resource.Id.etMaxLoad);
            etMaxLoad.Text = AppSession.PlatformHandler.GetStringConfig("NewMaterialStoredMaxLoad", "");

            // The layout's project spinner is hidden, and this dialog returns no project.
            view.FindViewById<Spinner>(Resource.Id.spProject).Visibility = ViewStates.Gone;
            if (validationFault == ValidationFault.LargerThanZero)
            {
                // SetError with a null drawable shows only the message. The next call places the
                // warning icon at the field's right edge.
                etAmount.SetError(Strings.MustBeLargerThanZero, null);
                etAmount.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_warning_sign, 0);
                etMaxLoad.SetError(Strings.MustBeLargerThanZero, null);
                etMaxLoad.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_warning_sign, 0);
            }
            else if (validationFault == ValidationFault.UnreasonableValues)
            {
                etAmount.SetError(Strings.UnreasonableLoad, null);
                etAmount.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_warning_sign, 0);
                etMaxLoad.SetError(Strings.UnreasonableLoad, null);
                etMaxLoad.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_warning_sign, 0);
            }

            builder.SetView(view);

            if (PositiveButtonText != null && PositiveButtonText != "")
            {
                builder.SetPositiveButton(PositiveButtonText, (sender, e) =>
                {
                    // Saved before any parsing, so the selection and max load text persist even
                    // when the request is rejected below.
                    AppSession.PlatformHandler.SetIntConfig("NewMaterialStoredMaterial", spMaterial.SelectedItemPosition);
                    AppSession.PlatformHandler.SetStringConfig("NewMaterialStoredMaxLoad", etMaxLoad.Text);

                    int loadTypeId = -1;
                    double amount = 0;
                    double maxLoad = 0;

                    // Unparseable or empty input, such as "12,5" with its comma, becomes 0; range
                    // checks are left to the caller, which can reopen the dialog with a
                    // ValidationFault.
                    double.TryParse(etAmount.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out amount);
                    double.TryParse(etMaxLoad.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out maxLoad);

                    // The selected MaterialValue must parse as an int: "12" gives load type 12. A
                    // non-numeric value logs an error and reports Negative with a null request,
                    // the same as the negative button.
                    if (!int.TryParse(materialAdapter.GetItemAtPosition(spMaterial.SelectedItemPosition).MaterialValue, out loadTypeId))
                    {
                        AppSession.LogError("Could not show NewMaterialSelect dialog. Check config for this customer.");
                        actionSelectedMaterial(eDialogResponse.Negative, null);
                        return;
                    }

                    var materialRequest = new MaterialLoadRequest
                    {
                        Amount = amount,
                        MaxWeight = maxLoad,
                        MaterialLoadLoadTypeId = loadTypeId
                    };
                    actionSelectedMaterial(eDialogResponse.Positive, materialRequest);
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
