using System;
using System.Threading.Tasks;
using System.Globalization;
using Xamarin.Forms;
using Lines.Strings;

//YourNamePanelOnGameEnds
namespace Lines
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Method to show game over dialog and begin to show name input field
        /// if game score more than some value in scoresTable
        /// </summary>
        private async void ShowYourNamePanel()
        {
            double tempFontSize = fontSize * 1.3;
            isGameGoing = false;
            backInGameButtonHeight.Height = 0;
            menuBackInGameImage.IsVisible = false;
            menuSaveGameButtonHeight.Height = 0;
            menuSaveImage.IsVisible = false;
            
            // it hides grid with game first to prevent bug that game over dialog appears on the gamePole
            gameOverGrid.Opacity = 0;
            gameOverText1.Opacity = 0;
            gameOverText2.Opacity = 0;
            gameOverText1.FontSize = tempFontSize;
            gameOverText2.FontSize = tempFontSize;
            gameOverGrid.IsVisible = true;

            // The grid reaches opacity 1 after 100 steps of 0.01 (2.5 s). Text 1 fades in during
            // steps 11..50 (40 × 0.025) and text 2 during steps 50..89.
            for (int i = 0; i < 100; i++)
            {
                gameOverGrid.Opacity += 0.010;
                await Task.Delay(25);

                if (i > 10 & i <= 50)
                {
                    gameOverText1.Opacity += 0.025;
                }

                if (i >= 50 & i < 90)
                {
                    gameOverText2.Opacity += 0.025;
                }
            }

            string numOfGameFile = "NOG2";
            string numOfGameText = "1";
            bool numOfGameFileExists = await fileAccess.ExistsAsync(numOfGameFile);

            if (numOfGameFileExists)
            {
                numOfGameText = await fileAccess.ReadTextAsync(numOfGameFile);
            }
            bool isShowingRateMessageNeeded = false;
            int numOfGame = 0;
            // The rate prompt appears when the stored count is 4 or 8. An unparsable count is
            // written back as 0 and counting restarts.
            if (int.TryParse(numOfGameText, out numOfGame))
            {
                if (numOfGame == 4 | numOfGame == 8) {
                    isShowingRateMessageNeeded = true;
                }
                numOfGame++;
            }
            await fileAccess.WriteTextAsync(numOfGameFile, numOfGame.ToString());

            await Task.Delay(1100);

            // increase the size of the largest caption (to show next dialog as smooth as possible)
            for (int i = 0; i < 30; i++)
            {
                tempFontSize += tempFontSize / 50;
                gameOverText2.FontSize = tempFontSize;
                await Task.Delay(20);
            }

            // hide game over dialog  anf "game" grid to show background
            gameOverGrid.IsVisible = false;
            gameGrid.IsVisible = false;

            // check if scoreFinalText sizes fit into the place, if not - resize it
            if (finalText4Label.FontSize > bestResultTextLabel.FontSize)
            {
                finalText4Label.FontSize = bestResultTextLabel.FontSize;
                inputButton.FontSize = bestResultTextLabel.FontSize;
                nameInputEntry.FontSize = bestResultTextLabel.FontSize;
            }

            finalText4Label.WidthRequest = 300;
            nameInputEntry.WidthRequest = 240;
            inputButton.WidthRequest = 60;
            
            whatIsYourNameGrid.IsVisible = true;
            finalScoreLabel.Text = score.ToString();

            // Picks one of three label texts by the score's last digits: 11..19 (mod 100) use
            // FinalText33, a last digit of 1 uses FinalText31, 2..4 use FinalText32, and the rest
            // use FinalText33. For example, 21 gives FinalText31, 23 gives FinalText32 and 112
            // gives FinalText33.
            if (score % 100 > 10 && score % 100 < 20)
            {
                finalText3Label.Text = AppResources.FinalText33;
            }
            else if (score % 10 == 1)
            {
                finalText3Label.Text = AppResources.FinalText31;
            }
            else if (score % 10 > 1 && score % 10 < 5)
            {
                finalText3Label.Text = AppResources.FinalText32;
            }
            else
            {
                finalText3Label.Text = AppResources.FinalText33;
            }

            // Not awaited, so the rate dialog or ad can appear while the name panel is being
            // prepared.
            ShowNamePanelIfNeededAsync();

            if (isShowingRateMessageNeeded)
            {
                bool rateChoice = await DisplayAlert(AppResources.RateDialogueTitle, AppResources.RateDialogueMessage,
                    AppResources.RateDialogueRateButton, AppResources.RateDialogueLaterButton);
                if (rateChoice)
                {
                    if (Device.OnPlatform(false, false, true)) {
                        Device.OpenUri(new Uri("ms-windows-store://review/?ProductId=YOUR_STORE_PRODUCT_ID"));
                    }
                    else
                    {
                        Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID"));
                    }                                
                    // Writing 11 puts the counter past 4 and 8, so the prompt is not shown again.
                    await fileAccess.WriteTextAsync(numOfGameFile, "11");
                }
            }
            else if (Convert.ToByte(new Random().Next(10)) < Device.OnPlatform(10, 8, 9))
            {
                // SHOW INTERSTITIAL FOR ANDROID AND WIN10
                DependencyService.Get<IAdInterstitial>().ShowAd();
                DependencyService.Get<IAdInterstitial>().LoadAd();
            }
        }

        /// <summary>
        /// Show name input panel depending on the result table content
        /// </summary>
        private async void ShowNamePanelIfNeededAsync()
        {
            // Search bestResult table for scores less than current score and get the date of newest score
            // Show last user's name in the name entry
            string bestResultText = await GetBestResultsFileTextAcync();
            string oldName = "";
            DateTime resultNewestDate = new DateTime(2016, 1, 10);
            string[] scoresTableArray = bestResultText.Split("|".ToCharArray());
            byte scorePosition = 11;

            for (byte i = 0; i<10; i++){
                int scoreValue;
                if (!int.TryParse(scoresTableArray[i * 5 + 1], out scoreValue)) {
                    scoreValue = 0;
                }

                if (score >= scoreValue)
                {
                    scorePosition = i;
                }

                int oldDay;
                int oldMonth;
                int oldYear;
                if (int.TryParse(scoresTableArray[i * 5 + 2], out oldDay) & 
                    int.TryParse(scoresTableArray[i * 5 + 3], out oldMonth) & 
                    int.TryParse(scoresTableArray[i * 5 + 4], out oldYear))
                {
                    DateTime tempDate = new DateTime(oldYear, oldMonth, oldDay);

                    // The name prefilled in the entry comes from the most recently dated row; the
                    // "-" placeholder is skipped.
                    if (tempDate > resultNewestDate)
                    {
                        resultNewestDate = tempDate;

                        if (scoresTableArray[i * 5] != "-")
                        {
                            oldName = scoresTableArray[i * 5];
                        }
                    }
                }
            }

            // if there is no need to show name panel 
            // (current score is less than min. score on "scoresTable" on the end of the game)
            // hide dialog with input
            if (scorePosition == 11)
            {
                nameDialogPanel.IsVisible = false;
            }
            else
            {
                // input name is already in the nameInputEntry.Text
                if (nameInputEntry.Text == "")
                {
                    nameInputEntry.Text = oldName;
                }
                nameDialogPanel.IsVisible = true;
            }
        }

        /// <summary>
        /// "Write result in best result table" button clicked 
        /// </summary>
        private void OnInputButtonClicked(object sender, EventArgs args)
        {
            WriteResultinTableAsync();
        }

        /// <summary>
        /// Write user name in best result table and check it for SecurityCode
        /// </summary> 
        private async void WriteResultinTableAsync()
        {
            string textToFile = "";
            string oldString = await GetBestResultsFileTextAcync();

            textToFile = oldString;
            string securityText = "";
            string[] dataArray = textToFile.Split("|".ToCharArray());
            int scoreIndex = 11;
            int score0;

            // Scans from the bottom so scoreIndex ends at the highest row the score reaches. A
            // score equal to an existing one is placed above it.
            for (int i = 9; i >= 0; i--)
            {
                if (!int.TryParse(dataArray[i * 5 + 1], out score0)) { score0 = 0; }

                if (score >= score0)
                {
                    scoreIndex = i;
                }
            }

            // Moves lower rows down by one; row 9 is dropped.
            for (byte i = 9; i > scoreIndex; i--)
            {
                for (byte j = 0; j < 5; j++)
                {
                    dataArray[5 * i + j] = dataArray[5 * (i - 1) + j];
                }
            }

            string tempName;
            if (nameInputEntry.Text == "")
            {
                tempName = "-";
            }
            else
            {
                tempName = nameInputEntry.Text;
            }

            // '|' is the field separator, so it is removed from names. Names are cut to 14
            // characters.
            tempName = tempName.Replace("|", "");
            if (tempName.Length > 14)
            {
                tempName = tempName.Substring(0, 14);
            }
            dataArray[scoreIndex * 5] = tempName;
            dataArray[scoreIndex * 5 + 1] = score.ToString();
            DateTime thisDay = System.DateTime.Now;

            dataArray[scoreIndex * 5 + 2] = thisDay.ToString("dd", CultureInfo.InvariantCulture);
            dataArray[scoreIndex * 5 + 3] = thisDay.ToString("MM", CultureInfo.InvariantCulture);
            dataArray[scoreIndex * 5 + 4] = thisDay.ToString("yyyy", CultureInfo.InvariantCulture);

            textToFile = "";
            for (byte i = 0; i < 50; i++)
            {
                textToFile = textToFile + dataArray[i] + "|";
            }

            // The security file has 11 zero fields, then the 10 name lengths at indices 11..20,
            // then at index 21 (sum of scores + 1807) × 31. For example, a sum of 746 gives 79143.
            securityText = "0|";
            for (int i = 0; i < 10; i++)
            {
                securityText += "0|";
            }

            for (int i = 0; i < 10; i++)
            {
                securityText = securityText + dataArray[i * 5].Length + "|";            
            }

            int scoreCounter = 0;
            for (int i = 0; i < 10; i++)
            {
                int temp_scr;
                int.TryParse(dataArray[i * 5 + 1], out temp_scr);
                scoreCounter += temp_scr;
            }

            securityText += ((scoreCounter + 1807) * 31); 
            await fileAccess.WriteTextAsync(bestResultsFile, textToFile);
            await fileAccess.WriteTextAsync(securityFile, securityText);

            ShowResultsTableAsync();
        }
   
    }
}
