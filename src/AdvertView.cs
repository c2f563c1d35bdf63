/*
 * Declares a view type that adds no members to Xamarin.Forms View.
 */
using Xamarin.Forms;

namespace Lines
{
    public class AdvertView : View //Xamarin.Forms.View
    {
    }
}
