/*
 * Calculator page that binds to itself: the width and height strings are parsed by the button
 * handler, which publishes either a two-decimal strip count or an error text. Each property setter
 * raises change notification only when the value differs, so the bound view refreshes.
 */
using System;
using Xamarin.Forms;
using CaltaLio.Helpers;

namespace CaltaLio.CalculatorsPage
{
	public partial class NumberOfStripsPage : ContentPage
	{
		private string quiltWidth;
		public string QuiltWidth
		{
			get { return quiltWidth; }
			set
			{
				if (!string.Equals(quiltWidth, value))
				{
					quiltWidth = value;
					OnPropertyChanged("QuiltWidth");
				}
			}
		}

	
		private string quiltHeight;
		public string QuiltHeight
		{
			get { return quiltHeight; }
			set
			{
				if (!string.Equals(quiltHeight, value))
				{
					quiltHeight = value;
					OnPropertyChanged("QuiltHeight");
				}
			}
		}


		private bool isResultVisible;
		public bool IsResultVisible
		{
			get { return isResultVisible; }
			set
			{
				if (isResultVisible != value)
				{
					isResultVisible = value;
					OnPropertyChanged("IsResultVisible");
				}
			}
		}


		private string result;
		public string Result
		{
			get { return result; }
			set
			{
				if (!string.Equals(result, value))
				{
					result = value;
					OnPropertyChanged("Result");
				}
			}
		}


		public NumberOfStripsPage()
		{
			InitializeComponent();
      // Without the page as its own binding context, the view's bindings would have no source for
      // these properties.
      BindingContext = this;
		}

    protected override void OnAppearing()
    {
      AdHelper.Show();
      base.OnAppearing(); 
    }

		private void Calculate_Clicked(Object s, EventArgs e)
		{
			var invalidResult = "Invalid parameters";

			if (string.IsNullOrWhiteSpace(QuiltWidth) ||
				string.IsNullOrWhiteSpace(QuiltHeight))
			{
				// Every invalid-input path hides the result and sets the error text, then returns
				// before any arithmetic.
				IsResultVisible = false;
				Result = invalidResult;
				return;
			}

			double width = 0.0;
			// TryParse uses the current culture, so the accepted decimal separator follows device
			// settings.
			if (!double.TryParse(QuiltWidth, out width))
			{				
        IsResultVisible = false;
				Result = invalidResult;
				return;
			}

			double height = 0.0;
			if (!double.TryParse(QuiltHeight, out height))
			{
        IsResultVisible = false;
				Result = invalidResult;
				return;
			}

      IsResultVisible = true;
			// Perimeter plus 24, divided by 44; for example 60 by 80 gives (120 + 160 + 24) / 44 =
			// 6.909, shown as "6.91".
			Result = string.Format("{0:F2}", (width * 2.0 + height * 2.0 + 24.0) / 44.0);
		}
	}
}
