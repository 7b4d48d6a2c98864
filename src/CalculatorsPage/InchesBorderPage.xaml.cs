/*
 * Computes a quilt border length in inches from three text entries. The page is its own binding
 * context, so its string properties hold the raw entry text, and each setter raises a change
 * notification only when the value really changes. Calculate_Clicked reads those properties,
 * parses them, and writes Result and IsResultVisible, which reach the view through the same
 * notifications.
 */
using System;

using Xamarin.Forms;

using CaltaLio.Helpers;

namespace CaltaLio.CalculatorsPage
{
    public partial class InchesBorderPage : ContentPage
    {
        string quiltWidth, quiltHeight, borderWidth, result;
        bool isResultVisible;

        public string QuiltWidth
        {
            get { return quiltWidth; }
            set
            {
                // Ordinal comparison skips the notification when the text is unchanged, including
                // null to null; the other setters follow the same pattern.
                if (string.Equals(quiltWidth, value, StringComparison.Ordinal))
                    return;

                quiltWidth = value;
                OnPropertyChanged("QuiltWidth");
            }
        }

        public string QuiltHeight
        {
            get { return quiltHeight; }
            set
            {
                if (string.Equals(quiltHeight, value, StringComparison.Ordinal))
                    return;

                quiltHeight = value;
                OnPropertyChanged("QuiltHeight");
            }
        }

        public string BorderWidth
        {
            get { return borderWidth; }
            set
            {
                if (string.Equals(borderWidth, value, StringComparison.Ordinal))
                    return;

                borderWidth = value;
                OnPropertyChanged("BorderWidth");
            }
        }

        public bool IsResultVisible
        {
            get { return isResultVisible; }
            set
            {
                if (isResultVisible == value)
                    return;

                isResultVisible = value;
                OnPropertyChanged("IsResultVisible");
            }
        }

        public string Result
        {
            get { return result; }
            set
            {
                if (string.Equals(result, value, StringComparison.Ordinal))
                    return;

                result = value;
                OnPropertyChanged("Result");
            }
        }

        public InchesBorderPage()
        {
            InitializeComponent();

            // Binding to itself lets the page's bindings resolve against these properties.
            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            AdHelper.Show();

            base.OnAppearing();
        }

        void Calculate_Clicked(object s, EventArgs e)
        {
            var invalidMsg = "Invalid parameters";

            // Empty or whitespace-only inputs stop here before any parsing. Each failure path
            // stores the same message but clears the visibility flag.
            if (string.IsNullOrWhiteSpace(QuiltWidth) || string.IsNullOrWhiteSpace(QuiltHeight) || string.IsNullOrWhiteSpace(BorderWidth))
            {
                IsResultVisible = false;
                Result = invalidMsg;
                return;
            }

            var width = 0.0;
            // TryParse uses the current culture, so the decimal separator follows device settings;
            // text like "abc" fails here.
            if (!double.TryParse(QuiltWidth, out width))
            {
                IsResultVisible = false;
                Result = invalidMsg;
                return;
            }

            var height = 0.0;
            if (!double.TryParse(QuiltHeight, out height))
            {
                IsResultVisible = false;
                Result = invalidMsg;
                return;
            }

            var border = 0.0;
            if (!double.TryParse(BorderWidth, out border))
            {
                IsResultVisible = false;
                Result = invalidMsg;
                return;
            }

            IsResultVisible = true;
            // Adds both widths, both heights and four border widths, formatted to two decimals
            // with an inch mark: width 40, height 50 and border 3 give 80 + 100 + 12, shown as
            // 192.00".
            Result = string.Format("{0:F2}\"", width * 2 + height * 2 + border * 4);
        }
    }
}
