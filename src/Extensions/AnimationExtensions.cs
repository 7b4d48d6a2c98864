using System.Threading.Tasks;
using Xamarin.Forms;

namespace CaltaLio.Extensions
{
    public static class AnimationExtensions
    {
        /// <summary>
        /// A short press: the view shrinks a little and comes back.
        /// </summary>
        public static async Task TapEffect(this View view)
        {
            await view.ScaleTo(0.9, 50);
            await view.ScaleTo(1, 50);
        }
    }
}
