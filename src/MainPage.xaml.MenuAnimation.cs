/*
 * Slides the side menu open or shut by changing the menuWidth column in ten steps of 1 ms each, up
 * to a full width of 80 * animationDistanse. isMenuOpened decides the direction: it is cleared as
 * soon as closing starts and set only once opening finishes. Closing also stores the slider's
 * sound level and rebuilds the WavPlayer with it.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

    //MenuAnimation
namespace Lines
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Method animate menu changing menuWidth
        /// </summary>
        private async void AnimateMenu()
        {
            double tempMenuWidth = 0;
            double totalMenuWidth = animationDistanse * 80;

            if (isMenuOpened)
            {
                isMenuOpened = false;
                tempMenuWidth = totalMenuWidth;
                totalMenuWidth = -totalMenuWidth;

                // save setting on closing menu
                fileAccess.WriteTextAsync(soundLevelFile, soundLevelValue.ToString());
                wavPlayer = new WavPlayer(soundLevelValue, 200);
            }
            else
            {
                menuGrid.IsVisible = true;
            }

            // With animationDistanse 5 the full width is 400: opening sets 40, 80 … 400 and
            // closing sets 360 … 0. The >= 0 check skips any step that floating-point rounding
            // leaves below zero.
            for (int i = 0; i < 10; i ++)
            {
                tempMenuWidth += totalMenuWidth / 10;
                if (tempMenuWidth >= 0)
                {
                    menuWidth.Width = tempMenuWidth;
                }
                
                await Task.Delay(1);
            }

            if (totalMenuWidth > 0)
            {
                isMenuOpened = true;
            }
            else
            {
                menuGrid.IsVisible = false;
            }
        }
    }
}
