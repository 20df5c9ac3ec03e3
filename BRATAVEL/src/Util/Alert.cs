/*
 * Shows a modal confirmation dialog built from the confirmation_dialog layout and reports the
 * pressed button through the Click event. The constructor does all the work: it builds and shows
 * the dialog, then labels and wires the buttons depending on which texts were supplied.
 * ButtonClick reads each button's Tag to choose between AlertResult.OK and AlertResult.CANCEL.
 */
using System;
using Android.App;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Util;

namespace BRATAVEL.Util
{
    public class Alert
    {
        public Alert()
        { }

        public Alert(Activity activity, AlertType type, string title, string message, string textOk = "", string cancelText = "", bool cancelable = true)
        {
            try
            {
                // Appending an empty string turns a null message into an empty one before it
                // reaches the text view.
                message = message + string.Empty;
                this.Title = title;
                this.Message = message;
                this.OkText = textOk;
                this.CancelText = cancelText;
                dialog = new Dialog(activity);
                dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialog.SetContentView(Resource.Layout.confirmation_dialog);
                dialog.SetCancelable(cancelable);
                // Back can still cancel the dialog when cancelable is true, but touches outside it
                // never do.
                dialog.SetCanceledOnTouchOutside(false);
                dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                Window window = dialog.Window;
                window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                window.SetBackgroundDrawableResource(Resource.Drawable.alert_border);
                window.SetGravity(GravityFlags.Center);

                btnOk = dialog.FindViewById<Button>(Resource.Id.btnYes);
                btnCancel = dialog.FindViewById<Button>(Resource.Id.btnNo);
                TextView textView = dialog.FindViewById<TextView>(Resource.Id.txtsuccessfullymsg);
                // The dialog is shown before the tags, texts and handlers are set, so the lines
                // below update views that are already visible.
                Show();

                btnOk.Tag = "ok";
                btnCancel.Tag = "cancel";
                // If both texts are given, both buttons are shown. If only the OK text is given,
                // cancel is hidden. If there is no OK text, neither button gets a handler and
                // visibility stays as the layout defines it.
                if (!string.IsNullOrEmpty(OkText) && !string.IsNullOrEmpty(CancelText))
                {
                    btnOk.Text = OkText;
                    btnCancel.Text = CancelText;
                    btnOk.Visibility = ViewStates.Visible;
                    btnCancel.Visibility = ViewStates.Visible;
                    btnOk.Click += ButtonClick;
                    btnCancel.Click += ButtonClick;
                }
                else if (!string.IsNullOrEmpty(OkText))
                {
                    if ("OK".ToUpper().Equals(textOk.ToUpper()))
                    {
                        btnOk.Click += ButtonClick;
                    }
                    else
                    {
                        btnOk.Click += ButtonClick;
                    }

                    btnOk.Text = OkText;
                    btnOk.Visibility = ViewStates.Visible;
                    btnCancel.Visibility = ViewStates.Gone;
                }

                textView.Text = message;
            }
            catch (Exception ex)
            {
                // Any failure, such as a view missing from the layout, is only logged. The alert
                // may then be partly built, or have no dialog at all, which Dismiss tolerates.
                Log.Error("error", ex.Message);
            }
        }

        public string SpamJustification
        {
            get;
            set;
        }

        private string Title
        {
            get;
            set;
        }

        private string Message
        {
            get;
            set;
        }

        private string OkText
        {
            get;
            set;
        }

        private string CancelText
        {
            get;
            set;
        }

        /// <summary>
        /// The event is raised with an AlertResult as the sender instead of this Alert, so handlers
        /// cast the sender to read the choice.
        /// </summary>
        public event EventHandler Click;

        public void Show()
        {
            dialog.Show();
        }

        public void Dismiss()
        {
            if (dialog != null)
            {
                dialog.Dismiss();
            }
        }

        private void ButtonClick(object sender, EventArgs e)
        {
            var btn = sender as Button;
            // The comparison is lower-cased to match the ok and cancel tags set in the
            // constructor. Any tag other than ok reports CANCEL.
            if (btn.Tag.ToString().ToLower().Equals("ok"))
            {
                if (Click != null)
                    Click(AlertResult.OK, e);
            }
            else
            {
                if (Click != null)
                    Click(AlertResult.CANCEL, e);
            }
        }

        private Dialog dialog;
        private Button btnOk;
        private Button btnCancel;
    }
}
