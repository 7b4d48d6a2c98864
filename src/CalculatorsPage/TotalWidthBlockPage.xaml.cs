/*
 * Calculator page that acts as its own binding source: three text properties hold the raw inputs,
 * and the click handler validates and parses them, then writes a formatted total into Result and
 * sets IsResultVisible. Each property setter raises a change notification only when the new value
 * differs from the stored one.
 */
using CaltaLio.Helpers;
using Xamarin.Forms;

namespace CaltaLio.CalculatorsPage
{
    public partial class TotalWidthBlockPage : ContentPage
    {
        string quiltWidth = null;
        string quiltNumber = null;
        string seamsNumber = null;

        bool isResultVisible;
        string result = null;

        public string QuiltWidth
        {
            get => quiltWidth;
            set
            {
                // Returning on an equal value avoids needless change notifications to the bound
                // controls.
                if (string.Equals(quiltWidth, value))
                    return;

                quiltWidth = value;
                OnPropertyChanged();
            }
        }

        public string QuiltNumber
        {
            get => quiltNumber;
            set
            {
                if (string.Equals(quiltNumber, value))
                    return;

                quiltNumber = value;
                OnPropertyChanged();
            }
        }

        public string SeamsNumber
        {
            get => seamsNumber;
            set
            {
                if (string.Equals(seamsNumber, value))
                    return;

                seamsNumber = value;
                OnPropertyChanged();
            }
        }

        public bool IsResultVisible
        {
            get => isResultVisible;
            set
            {
                if (isResultVisible == value)
                    return;

                isResultVisible = value;
                OnPropertyChanged();
            }
        }

        public string Result
        {
            get => result;
            set
            {
                if (string.Equals(result, value))
                    return;

                result = value;
                OnPropertyChanged();
            }
        }

        public TotalWidthBlockPage()
        {
            InitializeComponent();

            // Binding the page to itself lets the XAML bind directly to these properties.
            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            AdHelper.Show();

            base.OnAppearing();
        }

        void Calculate_Clicked(object s, System.EventArgs e)
        {
            var invalidMessage = "Invalid parameters";

            // A blank input stops the calculation early; the message goes into Result while
            // IsResultVisible is cleared.
            if (string.IsNullOrWhiteSpace(QuiltWidth) || string.IsNullOrWhiteSpace(QuiltNumber) || string.IsNullOrWhiteSpace(SeamsNumber))
            {
                IsResultVisible = false;
                Result = invalidMessage;
                return;
            }

            var width = 0.0;
            // Parsing uses the current culture, so the accepted decimal separator depends on the
            // device settings.
            if (!double.TryParse(QuiltWidth, out width))
            {
                IsResultVisible = false;
                Result = invalidMessage;

                return;
            }

            var quiltNum = 0;
            // The counts must be whole numbers, so an input such as "2.5" fails here and produces
            // the invalid message.
            if(!int.TryParse(QuiltNumber, out quiltNum))
            {
                IsResultVisible = false;
                Result = invalidMessage;

                return;
            }

            var seamsNum = 0;
            if (!int.TryParse(SeamsNumber, out seamsNum))
            {
                IsResultVisible = false;
                Result = invalidMessage;

                return;
            }

            IsResultVisible = true;
            // Each seam takes 0.5 off the summed widths; for example, a width of 10.5 with 4
            // quilts and 3 seams gives 42 - 1.5, shown as 40.50".
            Result = $"{width * quiltNum - 0.5 * seamsNum:F2}\"";
        }
    }
}
