/*
 * Computes a quilt's binding length in inches from width and height text. The page is its own
 * binding context, and each property setter raises PropertyChanged only when its value changes.
 * The click handler validates and parses both inputs, then sets Result and IsResultVisible. An ad
 * is shown each time the page appears.
 */
using System;
using Xamarin.Forms;

namespace CaltaLio.CalculatorsPage
{
	public partial class InchesBindingPage : ContentPage
	{
		string _quiltWidth;
		string _quiltHeight;
		bool _isResultVisible;
		string _result;

		public string QuiltWidth
		{
			get { return _quiltWidth; }
			set
			{
				// Comparison ignores case, so a change only in letter case raises no notification.
				if (string.Equals (_quiltWidth, value, StringComparison.OrdinalIgnoreCase))
				{
					return;
				}

				_quiltWidth = value;
				OnPropertyChanged ("QuiltWidth");
			}
		}

		public string QuiltHeight
		{
			get { return _quiltHeight; }
			set
			{
				if (string.Equals (_quiltHeight, value, StringComparison.OrdinalIgnoreCase))
				{
					return;
				}

				_quiltHeight = value;
				OnPropertyChanged ("QuiltHeight");
			}
		}

		public bool IsResultVisible
		{
			get { return _isResultVisible; }
			set
			{
				if (_isResultVisible == value)
				{
					return;
				}

				_isResultVisible = value;
				OnPropertyChanged ("IsResultVisible");
			}
		}

		public string Result
		{
			get { return _result; }
			set
			{
				if (string.Equals (_result, value, StringComparison.OrdinalIgnoreCase))
				{
					return;
				}

				_result = value;
				OnPropertyChanged ("Result");
			}
		}


		public InchesBindingPage ()
		{
			InitializeComponent ();
			// Bindings on this page resolve against its own properties.
			BindingContext = this;
		}

		protected override void OnAppearing ()
		{
			Helpers.AdHelper.Show ();
			base.OnAppearing ();
		}

		void Calculate_Clicked (object s, EventArgs e)
		{
			var invalid = "Invalid parameters";

			// A failed check hides the result but still sets Result to the error text.
			if (string.IsNullOrWhiteSpace (QuiltWidth) || string.IsNullOrWhiteSpace (QuiltHeight))
			{
				IsResultVisible = false;
				Result = invalid;
				return;
			}

			double width = 0;
			// TryParse uses the current culture, so the decimal separator follows device settings.
			if (!double.TryParse (QuiltWidth, out width))
			{
				IsResultVisible = false;
				Result = invalid;
				return;
			}

			double height = 0;
			if (!double.TryParse (QuiltHeight, out height))
			{
				IsResultVisible = false;
				Result = invalid;
				return;
			}

			// Double width, double height, plus 24 inches extra.
			IsResultVisible = true;
			// Example: width 50 and height 60 give 100 + 120 + 24 = 244, shown as 244.00".
			Result = string.Format ("{0:F2}\"", (width * 2) + (height * 2) + 24);
		}
	}


}
