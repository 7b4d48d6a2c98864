using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CaltaLio.MarkupExtensions
{
    /// <summary>
    /// The image of the embedded resource ResourceId in the app's assembly.
    /// </summary>
    [ContentProperty(nameof(ResourceId))]
    public class EmbededImage : IMarkupExtension
    {
        public string ResourceId { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return ImageSource.FromResource(ResourceId, typeof(EmbededImage).Assembly);
        }
    }
}
