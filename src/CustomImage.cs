/*
 * Image that raises its Pressed event whenever OnPressed is called.
 */
using Xamarin.Forms;
using System;

namespace Lines
{
    public class CustomImage : Image
	{
        public event EventHandler Pressed;

        public virtual void OnPressed()
        {
            // Raises nothing when no handler is subscribed.
            Pressed?.Invoke(this, EventArgs.Empty);
        }
	}
}
