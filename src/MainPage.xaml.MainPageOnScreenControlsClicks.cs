/*
 * Handles the on-screen menu and dialog buttons: starting a new game, switching between the game,
 * rules and records screens, the sound slider, and saving and loading games. Games are kept in
 * savedGamesFile as five slots of 92 '|'-separated fields, followed by a checksum equal to the sum
 * of the five slot scores plus 1851. SaveGame pushes the current game into slot 0 and shifts older
 * ones down, FillSavedGamesTable checks the checksum and lists the slots, and OnSavedGameSelected
 * and OnLoadButtonOnLoadGameGridClicked pick and restore one. The state written and restored is
 * the shared cellsArray, selectedBall, nextColorArray and score.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;
using Xamarin.Forms;
using Lines.Strings;

namespace Lines
{
    public partial class MainPage : ContentPage
    {

        private void OnSavedGameSelected(object sender, EventArgs args) {
            var boxSender = sender as BoxView;
            // The box StyleIds end in the slot digit ("savedGame0" to "savedGame4"), so the last
            // character is the slot number.
            var gameNumberStyleId = boxSender.StyleId.Substring(boxSender.StyleId.Length - 1);

            byte gameNumber;
            // A character that is not a digit leaves gameNumber at 0.
            byte.TryParse(gameNumberStyleId, out gameNumber);

            // numberOfSavedGames is the count of filled slots found by FillSavedGamesTable.
            // SaveGame fills slot 0 and shifts older games down, so filled slots come first and
            // taps on the empty slots after them are ignored.
            if (gameNumber < numberOfSavedGames) 
            {
                for (int i = 0; i < 5; i++)
                {
                    savedGameBoxViewArray[i].Opacity = 0;
                }
                // Opacity 0.4 is the highlight; every box is cleared first so that only one slot
                // appears selected.
                savedGameBoxViewArray[gameNumber].Opacity = 0.4;

                selectedGame = gameNumber;
            }
        }

        private async void OnLoadButtonOnLoadGameGridClicked(object sender, EventArgs args)
        {
            wavPlayer.PlayDisappiarenceSound();
            string savedGamesText = await fileAccess.ReadTextAsync(savedGamesFile);
            string[] dataArray = savedGamesText.Split("|".ToCharArray());

            for (int i = 0; i < 81; i++)
            {
                // Slot layout, at offset slot * 92: fields 0-4 are hour, minute, day, month and
                // year; 5-85 are the 81 cells; 86-87 are selectedBall; 88-90 are the next three
                // colors; 91 is the score. For slot 2 the cells are fields 189 to 269 and the
                // score is field 275.
                byte.TryParse(dataArray[5 + i + selectedGame * 92], out cellsArray[i]);
            }
            byte.TryParse(dataArray[86 + selectedGame * 92], out selectedBall[0]);
            byte.TryParse(dataArray[87 + selectedGame * 92], out selectedBall[1]);
            byte.TryParse(dataArray[88 + selectedGame * 92], out nextColorArray[0]);
            byte.TryParse(dataArray[89 + selectedGame * 92], out nextColorArray[1]);
            byte.TryParse(dataArray[90 + selectedGame * 92], out nextColorArray[2]);
            int.TryParse(dataArray[91 + selectedGame * 92], out score);

            // clear poleGrid
            for (int j = 1; j < 8; j++)
            {
                for (int i = 0; i < 81; i++)
                {
                    ellipseArray[j, i].IsVisible = false;

                    if (i < 3)
                    {
                        nextEllipseArray[j, i].IsVisible = false;
                    }
                }
            }

            for (int i = 0; i < 81; i++)
            {
                if (cellsArray[i] > 0)
                {
                    ellipseArray[cellsArray[i], i].IsVisible = true;
                }

                // Only the saved selected ball keeps its animate flag. Clearing every other cell's
                // flag ends any bounce loop still running from the previous game.
                if (selectedBall[0] != 1)
                {
                    animate[i] = false;
                }
                else
                {
                    if (selectedBall[1] != i)
                    {
                        animate[i] = false;
                    }
                }
            }

            // A bounce loop starts only if the saved selected ball's flag is not already set, so a
            // second loop isn't started for a cell whose loop is still running.
            if (selectedBall[0] > 0 && !animate[selectedBall[1]])
            {
                animate[selectedBall[1]] = true;
                AnimateBallSelection(selectedBall[1]);
            }

            for (int i = 0; i < 3; i++)
            {
                nextEllipseArray[nextColorArray[i], i].IsVisible = true;
            }

            scoreLabel.Text = score.ToString();
            loadGameGrid.IsVisible = false;

            // Loading closes the dialog and returns to the game screen.
            gameGrid.IsVisible = true;
            whatIsYourNameGrid.IsVisible = false;
            gameRulesGrid.IsVisible = false;
            recordsGrid.IsVisible = false;
        }

        private async void OnCancelButtonOnLoadGameGridClicked(object sender, EventArgs args)
        {
            loadGameGrid.IsVisible = false;
        }

        /// <summary>
        /// Checks savedGamesFile, then either shows the load dialog listing the five slots or tells
        /// the user there is nothing to load. The file is rewritten as all zeros when its checksum
        /// fails or when it doesn't exist.
        /// </summary>
        private async void FillSavedGamesTable()
        {
            string[] loadGameGridContent = new string[5];
            numberOfSavedGames = 0;
            int numOfPlacesInSGF = 92;
            string textFromFile = "";

            bool isSavedGameFileExists = await fileAccess.ExistsAsync(savedGamesFile);

            if (isSavedGameFileExists)
            {
                textFromFile = await fileAccess.ReadTextAsync(savedGamesFile);

                string[] contentArray = textFromFile.Split("|".ToCharArray());
                int scoreSum = 0;

                for (int i = 0; i < 5; i++)
                {
                    int temp;

                    // Field 91 of each slot is its score; index 460, just after the 460 slot
                    // fields, holds the checksum.
                    int.TryParse(contentArray[91 + i * numOfPlacesInSGF], out temp);
                    scoreSum += temp;
                }

                int securityScore;
                int.TryParse(contentArray[460], out securityScore);

                bool isCorrectData = false;

                // For example, slot scores 120, 80, 0, 0, 0 need a checksum of 2051, and an
                // all-zero file needs 1851.
                if (securityScore == scoreSum + 1851)
                {
                    isCorrectData = true;
                }

                if (!isCorrectData)
                {
                    // The damaged content is replaced by an all-zero file with its checksum.
                    textFromFile = "";
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < numOfPlacesInSGF; j++)
                        {
                            textFromFile += "0|";
                        }
                    }

                    textFromFile += 1851;
                    await fileAccess.WriteTextAsync(savedGamesFile, textFromFile);
                }
            }

            textFromFile = "";
            bool fileStatus = await fileAccess.ExistsAsync(savedGamesFile);

            // With no file there is nothing to load; the user is told and an all-zero file is
            // created with its checksum.
            if (!fileStatus)
            {
                DisplayAlert(AppResources.LoadDialogueTitle, AppResources.LoadDialogueMessage, "OK");
                numberOfSavedGames = 0;

                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < numOfPlacesInSGF; j++)
                    {
                        textFromFile += "0|";
                    }
                }

                textFromFile += 1851;
                await fileAccess.WriteTextAsync(savedGamesFile, textFromFile);
            }
            else
            {
                // locationGrid - loadGameGrid
                loadGameGrid.IsVisible = true;

                textFromFile = await fileAccess.ReadTextAsync(savedGamesFile);

                string[] dataArray = textFromFile.Split("|".ToCharArray());

                for (int i = 0; i < 5; i++)
                {
                    int hour;
                    int minute;
                    int day;
                    int month;
                    int year;

                    if (int.TryParse(dataArray[0 + i * numOfPlacesInSGF], out hour) &
                        int.TryParse(dataArray[1 + i * numOfPlacesInSGF], out minute) &
                        int.TryParse(dataArray[2 + i * numOfPlacesInSGF], out day) &
                        int.TryParse(dataArray[3 + i * numOfPlacesInSGF], out month) &
                        int.TryParse(dataArray[4 + i * numOfPlacesInSGF], out year))
                    {
                        // A year of 0 marks an empty slot, as written in the all-zero file. A
                        // filled slot's line reads like "2 - dd/MM/yyyy HH:mm; <text>: 240" and is
                        // counted in numberOfSavedGames.
                        if (year > 0)
                        {
                            DateTime tempTime = new DateTime(year, month, day, hour, minute, 0);
                            loadGameGridContent[i] = (i + 1).ToString() + " - " + tempTime.ToString("dd/MM/yyyy HH:mm") + "; "
                                                     + "" + AppResources.LoadDialogueTextInString + ": " + dataArray[i * numOfPlacesInSGF + 91];                               
                            numberOfSavedGames++;
                        }
                        else
                        {
                            loadGameGridContent[i] = (i + 1).ToString() + " - [" + AppResources.LoadDialogueEmptyText + "]";
                        }
                    }
                    // [content]
                    loadingDialogLine1.Text = loadGameGridContent[0];
                    loadingDialogLine2.Text = loadGameGridContent[1];
                    loadingDialogLine3.Text = loadGameGridContent[2];
                    loadingDialogLine4.Text = loadGameGridContent[3];
                    loadingDialogLine5.Text = loadGameGridContent[4];

                }

                for (int i = 0; i < 5; i++)
                {
                    savedGameBoxViewArray[i].Opacity = 0;
                }

                // The dialog opens with slot 0 highlighted and selected.
                savedGameBoxViewArray[0].Opacity = 0.4;
                selectedGame = 0;
            }
        }

        /// <summary>
        /// Stores the current game in slot 0 of savedGamesFile, moves slots 0 to 3 into 1 to 4
        /// (dropping slot 4), then rewrites the checksum.
        /// </summary>
        private async void SaveGame()
        {
            try
            {
                int numOfPlacesInSGF = 92;
                string textFromFile = "";

                bool isSavedGameFileExists = await fileAccess.ExistsAsync(savedGamesFile);

                if (!isSavedGameFileExists)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < numOfPlacesInSGF; j++)
                        {
                            textFromFile += "0|";
                        }
                    }

                    textFromFile += 1851;
                    await fileAccess.WriteTextAsync(savedGamesFile, textFromFile);
                }
                else
                {
                    textFromFile = await fileAccess.ReadTextAsync(savedGamesFile);
                }

                bool isBallAnimationFinished = true;
                // The loop repeats, 1 ms at a time, while any cell is still flagged in
                // ballsToBeDeleted. AnimateLineAsync clears those flags when it removes a
                // completed line, so the saved board doesn't include balls about to be removed.
                while (isBallAnimationFinished)
                {
                    isBallAnimationFinished = false;
                    for (int i = 0; i < 81; i++)
                    {
                        if (ballsToBeDeleted[i])
                        {
                            isBallAnimationFinished = true;
                        }
                    }

                    if (isBallAnimationFinished)
                    {
                        await Task.Delay(1);
                    }
                }
                Task.Delay(1);

                string[] dataArray = textFromFile.Split("|".ToCharArray());
                int scoreSum = 0;

                // Search for 5 game place and replace and get from it scores
                for (int i = 4; i > 0; i--)
                {
                    // Slots are copied from the highest downwards so that each slot is copied
                    // before it is overwritten; slot 4's old content is lost.
                    for (int j = numOfPlacesInSGF - 1; j >= 0; j--)
                    {
                        dataArray[i * numOfPlacesInSGF + j] = dataArray[(i - 1) * numOfPlacesInSGF + j];

                        // After shifting, field 91 (the score) of slots 1 to 4 is summed for the
                        // checksum. For example, with old slots scoring 120, 80, 0, 0, 0, slots 1
                        // to 4 hold 120, 80, 0, 0 and scoreSum is 200.
                        if (j == numOfPlacesInSGF - 1)
                        {
                            int oldScore = 0;

                            int.TryParse(dataArray[i * numOfPlacesInSGF + j], out oldScore);
                            scoreSum += oldScore;
                        }
                    }
                }

                DateTime currentTime = DateTime.Now;

                // Invariant culture keeps the time fields as plain digits that FillSavedGamesTable
                // can parse back.
                dataArray[0] = currentTime.ToString("HH", CultureInfo.InvariantCulture);
                dataArray[1] = currentTime.ToString("mm", CultureInfo.InvariantCulture);
                dataArray[2] = currentTime.ToString("dd", CultureInfo.InvariantCulture);
                dataArray[3] = currentTime.ToString("MM", CultureInfo.InvariantCulture);
                dataArray[4] = currentTime.ToString("yyyy", CultureInfo.InvariantCulture);

                for (int i = 5; i < 5 + 81; i++)
                {
                    dataArray[i] = cellsArray[i - 5].ToString();
                }

                // selectedBall[0] is the selection flag and selectedBall[1] the selected cell;
                // loading restores them together.
                dataArray[86] = selectedBall[0].ToString();
                dataArray[87] = selectedBall[1].ToString();

                dataArray[88] = nextColorArray[0].ToString();
                dataArray[89] = nextColorArray[1].ToString();
                dataArray[90] = nextColorArray[2].ToString();
                dataArray[91] = score.ToString();

                textFromFile = "";
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < numOfPlacesInSGF; j++)
                    {
                        textFromFile = textFromFile + dataArray[i * numOfPlacesInSGF + j] + "|";
                    }
                }
                // The checksum is the sum of all five slot scores plus 1851, as FillSavedGamesTable
                // checks.
                scoreSum += score;
                // Continuing the example, a current score of 50 gives 200 + 50 + 1851 = 2101.
                textFromFile += (scoreSum + 1851).ToString();
                await fileAccess.WriteTextAsync(savedGamesFile, textFromFile);
            }
            catch
            {
                // Any failure while saving, such as a file with too few fields, shows the alert
                // and replaces savedGamesFile with an all-zero file whose checksum is 1851,
                // discarding the stored games.
                DisplayAlert(AppResources.LoadDialogueTitle, AppResources.LoadDialogueMessage, "OK");
                numberOfSavedGames = 0;
                int numOfPlacesInSGF = 92;
                string textFromFile = string.Empty;

                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < numOfPlacesInSGF; j++)
                    {
                        textFromFile += "0|";
                    }
                }

                textFromFile += 1851;
                await fileAccess.WriteTextAsync(savedGamesFile, textFromFile);
            }
        }

        private void OnHamburgerButtonClicked(object sender, EventArgs args)
        {
            AnimateMenu();
        }

        private void OnNewGameButtonClicked(object sender, EventArgs args)
        {
            Random rnd = new Random();

            // rnd.Next(10) gives 0 to 9, and OnPlatform picks 9 on iOS, 2 on Android and 9 on
            // Windows. The interstitial is therefore shown with odds of 9 in 10, 2 in 10 and 9 in
            // 10.
            if (Convert.ToByte(rnd.Next(10)) < Device.OnPlatform(9, 2, 9))
            {
                // SHOW INTERSTITIAL FOR ANDROID AND WIN10
                DependencyService.Get<IAdInterstitial>().ShowAd();
                DependencyService.Get<IAdInterstitial>().LoadAd();
            }
            
            isGameGoing = true;
            AnimateMenu();
            // A new game hides the back-to-game button and shows the save button, using the same
            // row height of 15 * animationDistanse that OnPageSizeChanged maintains.
            backInGameButtonHeight.Height = 0;
            menuBackInGameImage.IsVisible = false;
            menuSaveGameButtonHeight.Height = animationDistanse * 15;
            menuSaveImage.IsVisible = true;

            gameGrid.IsVisible = true;
            whatIsYourNameGrid.IsVisible = false;
            gameRulesGrid.IsVisible = false;
            recordsGrid.IsVisible = false;


            // Clearing animate and ballsToBeDeleted for every cell ends any bounce loop or pending
            // line removal left from the previous game.
            for (int j = 1; j < 8; j++)
            {
                for (int i = 0; i < 81; i++)
                {
                    ellipseArray[j, i].IsVisible = false;
                    cellsArray[i] = 0;
                    ballsToBeDeleted[i] = false;
                    animate[i] = false;
                }

                for (int i = 0; i < 3; i++)
                {
                    nextEllipseArray[j, i].IsVisible = false;
                }
            }
            selectedBall[0] = 0;
            score = 0;
            scoreLabel.Text = "0";
            // Next(1, 8) gives colors 1 to 7, matching rows 1 to 7 of ellipseArray. GetNewBalls
            // then places these three colors and draws three more.
            nextColorArray[0] = Convert.ToByte(rnd.Next(1, 8));
            nextColorArray[1] = Convert.ToByte(rnd.Next(1, 8));
            nextColorArray[2] = Convert.ToByte(rnd.Next(1, 8));
            GetNewBalls();
            // The best-score label is refreshed without awaiting, and its task continues on its
            // own.
            GetBestResult();
        }

        private void OnBackInGameButtonClicked(object sender, EventArgs args)
        {
            AnimateMenu();
            backInGameButtonHeight.Height = 0;
            menuBackInGameImage.IsVisible = false;

            gameGrid.IsVisible = true;
            whatIsYourNameGrid.IsVisible = false;
            gameRulesGrid.IsVisible = false;
            recordsGrid.IsVisible = false;
        }

        private void OnGameRulesButtonClicked(object sender, EventArgs args)
        {
            AnimateMenu();

            gameGrid.IsVisible = false;
            whatIsYourNameGrid.IsVisible = false;
            gameRulesGrid.IsVisible = true;
            recordsGrid.IsVisible = false;

            // The back-to-game button appears only while a game is in progress; isGameGoing is
            // false after a game ends.
            if (isGameGoing)
            {
                backInGameButtonHeight.Height = animationDistanse * 15;
                menuBackInGameImage.IsVisible = true;
            }
        }

        private void OnRecordsButtonClicked(object sender, EventArgs args)
        {
            AnimateMenu();

            if (isGameGoing) { 
                backInGameButtonHeight.Height = animationDistanse * 15;
                menuBackInGameImage.IsVisible = true;
            }

            // ShowResultsTableAsync is not awaited: it hides the other grids and fills the table
            // once the file read finishes.
            ShowResultsTableAsync();
        }

        private void OnSaveButtonClicked(object sender, EventArgs args)
        {
            AnimateMenu();
            // The alert isn't awaited, so saving starts while the alert is shown.
            DisplayAlert(AppResources.SaveDialogueTitle, AppResources.SaveDialogueMessage, "OK"); 
            SaveGame();
        }

        private async void OnLoadButtonClicked(object sender, EventArgs args)
        {
            AnimateMenu();
            // Not awaited; the dialog appears once the file has been read and checked.
            FillSavedGamesTable();
        }

        void OnMenuSliderValueChanged(object sender, ValueChangedEventArgs args)
        {
            // turn on/off mute icon, put slider value in settings file
            soundLevelLabel.Text = string.Format("{0}", (int)(args.NewValue));
            // The level is only kept in the field here; AnimateMenu writes it to soundLevelFile
            // and rebuilds the WavPlayer when the menu closes.
            soundLevelValue = args.NewValue;

            // One of four icons shows the level: 0 shows the mute icon, below 33 one third, below
            // 66 two thirds, and 66 to 100 full. For example, 40 shows the two-thirds icon.
            if (soundLevelValue == 0)
            {
                menuSound03Image.IsVisible = true;
                menuSound13Image.IsVisible = false;
                menuSound23Image.IsVisible = false;
                menuSound33Image.IsVisible = false;
            }
            else if(soundLevelValue < 33)
            {
                menuSound03Image.IsVisible = false;
                menuSound13Image.IsVisible = true;
                menuSound23Image.IsVisible = false;
                menuSound33Image.IsVisible = false;
            }
            else if (soundLevelValue<66)
            {
                menuSound03Image.IsVisible = false;
                menuSound13Image.IsVisible = false;
                menuSound23Image.IsVisible = true;
                menuSound33Image.IsVisible = false;
            }else
            {
                menuSound03Image.IsVisible = false;
                menuSound13Image.IsVisible = false;
                menuSound23Image.IsVisible = false;
                menuSound33Image.IsVisible = true;
            }
        }
    }
}
