/*
 * Reads, checks and displays the ten-entry best-results table kept in bestResultsFile, and reads
 * the stored sound level. The table is one '|'-separated string of ten records of five fields each
 * (name, score, day, month, year). A companion securityFile holds each name's length and a
 * checksum of the score sum. GetBestResultsFileTextAcync rebuilds both files with a single default
 * entry whenever they are missing or disagree; ShowResultsTableAsync and GetBestResult use the
 * checked text, and GetSoundLevel creates the WavPlayer that the other methods play through.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

//BestResultTable
namespace Lines
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Show the table containing bestScores with dates
        /// </summary> 
        private async void ShowResultsTableAsync()
        {
            // Only the records grid stays visible, so the table replaces whatever screen was
            // showing.
            gameGrid.IsVisible = false;
            whatIsYourNameGrid.IsVisible = false;
            gameRulesGrid.IsVisible = false;
            recordsGrid.IsVisible = true;

            // put bestScores content to Results Grid
            string textToFile = await GetBestResultsFileTextAcync();

            // Record i starts at index i * 5; the trailing '|' leaves one extra empty element
            // after the fiftieth field.
            string[] dataArray = textToFile.Split("|".ToCharArray());

            for (int i = 0; i < 10; i++)
            {
                // An empty name or score is shown as "-", which is how the nine blank records of a
                // freshly built table appear.
                if (dataArray[i * 5 + 0] == "")
                {
                    dataArray[i * 5 + 0] = "-";
                }

                if (dataArray[i * 5 + 1] == "")
                {
                    dataArray[i * 5 + 1] = "-";
                }

                // Rows 1 to 10 of scoresTableContent hold the records, so the row is the record
                // index plus one.
                scoresTableContent[i + 1, nameColNumber].Text = dataArray[i * 5 + 0];
                scoresTableContent[i + 1, scoreColNumber].Text = dataArray[i * 5 + 1];

                int day; int month; int year;
                // The single & parses all three fields even when an earlier one fails, and any
                // failure, such as an empty date field, shows "-". For example, day 5 and month 3
                // display as 05/03 followed by the four-digit year.
                if (int.TryParse(dataArray[i * 5 + 2], out day) &
                    int.TryParse(dataArray[i * 5 + 3], out month) &
                    int.TryParse(dataArray[i * 5 + 4], out year))
                {
                    DateTime tempDate = new DateTime(year, month, day);
                    scoresTableContent[i + 1, dateColNumber].Text = tempDate.ToString("dd/MM/yyyy");
                }
                else
                {
                    scoresTableContent[i + 1, dateColNumber].Text = "-";
                }
            }
        }

        /// <summary>
        /// Checks bestResult table to save it from defects
        /// and read its content
        /// </summary> 
        async Task<string> GetBestResultsFileTextAcync()
        {
            string textToFile = "";
            string securityText = "";
            // Device.OnPlatform returns its third argument only on the Windows platforms, so this
            // is true there and false on iOS and Android.
            bool isWindows = Device.OnPlatform(false, false, true);

            bool resultTableFileExistis = await fileAccess.ExistsAsync(bestResultsFile);
            // On Windows, when bestResultsFile is absent, the text of the file named
            // BestResultTable.txt is copied into bestResultsFile, and a matching security file is
            // computed for it so that the check below accepts it.
            if (isWindows & !resultTableFileExistis)
            {
                string textFromFile = await fileAccess.ReadTextAsync("BestResultTable.txt");
                textToFile = textFromFile;

                if (textToFile != "")
                {
                    string[] dataArray = textToFile.Split("|".ToCharArray());
                    // Security text layout: eleven "0" fields (indices 0 to 10), then the ten name
                    // lengths (indices 11 to 20), then the checksum at index 21 with no trailing
                    // separator.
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
                        // A score that fails to parse, such as an empty field, counts as 0 because
                        // TryParse sets its out value to 0.
                        int.TryParse(dataArray[i * 5 + 1], out temp_scr);
                        scoreCounter += temp_scr;
                    }

                    // The checksum is (sum of the ten scores + 1807) * 31. For a table whose only
                    // score is 746 this is 2553 * 31 = 79143.
                    securityText += ((scoreCounter + 1807) * 31);
                    await fileAccess.WriteTextAsync(bestResultsFile, textToFile);
                    await fileAccess.WriteTextAsync(securityFile, securityText);
                }
            }

            // Existence is checked again because the branch above may have just created the file.
            resultTableFileExistis = await fileAccess.ExistsAsync(bestResultsFile);
            if (resultTableFileExistis)
            {
                textToFile = await fileAccess.ReadTextAsync(bestResultsFile);
            }

            bool securityFileExists = await fileAccess.ExistsAsync(securityFile);
            if (securityFileExists)
            {
                securityText = await fileAccess.ReadTextAsync(securityFile);
            }

            // defect detection
            if (textToFile != "" & securityText != "")
            {
                string[] dataArray = textToFile.Split("|".ToCharArray());
                string[] securityArray = securityText.Split("|".ToCharArray());

                // The catch turns an index failure from a short or malformed file into an empty
                // result, which forces the rebuild below.
                try
                {
                    for (int i = 0; i < 10; i++)
                    {
                        int temp_scr;
                        // Each name's length must equal the length stored at index 11 + i; any
                        // mismatch empties the text.
                        int.TryParse(securityArray[11 + i], out temp_scr);

                        if (dataArray[i * 5].Length != temp_scr)
                        {
                            textToFile = "";
                        }
                    }

                    int scoreCounter = 0;

                    for (int i = 0; i < 10; i++)
                    {
                        int temp_scr;
                        int.TryParse(dataArray[i * 5 + 1], out temp_scr);
                        scoreCounter += temp_scr;
                    }

                    int verificationScore;
                    int.TryParse(securityArray[21], out verificationScore);
                    if ((scoreCounter + 1807) * 31 != verificationScore)
                    {
                        textToFile = "";
                    }

                }
                catch
                {
                    textToFile = "";
                    securityText = "";
                }
            }
            // recreate bestResult files if there is incorrect data
            if (textToFile == "" | securityText == "")
            {
                // verification fails

                // create new table
                string verificationName = "Professional";
                // The default table has one filled record, and the nine remaining records are five
                // empty fields each, giving 50 fields with a trailing '|' like a written table.
                textToFile = verificationName + "|" + "746" + "|" + "10" + "|" + "1" + "|" + "2016" + "|";

                for (int i = 1; i < 10; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        textToFile += "|";
                    }
                }

                securityText = "0|";
                for (int i = 0; i < 10; i++)
                {
                    securityText = securityText + "0" + "|";
                }

                // The default name's length goes at index 11, the slot for record 0, followed by
                // nine zero lengths.
                securityText = securityText + verificationName.Length + "|";

                for (int i = 1; i < 10; i++)
                {
                    securityText = securityText + "0" + "|";
                }

                // This is the same checksum as above, for the single default score: (746 + 1807) *
                // 31.
                securityText += ((746 + 1807) * 31);

                // write files
                await fileAccess.WriteTextAsync(bestResultsFile, textToFile);
                await fileAccess.WriteTextAsync(securityFile, securityText);
            }

            // The result is either verified file content or the freshly written default table, so
            // it is not empty.
            return textToFile;
        }

        /// <summary>
        /// Get bestScore as separate value
        /// </summary> 
        async Task<bool> GetBestResult()
        {
            // WriteResultinTableAsync inserts records in descending score order, so field 1, the
            // first record's score, is the best score.
            string bestResult = await GetBestResultsFileTextAcync();
            string[] dataArray = bestResult.Split("|".ToCharArray());

            int scoreTemp;
            // A missing or non-numeric best score displays as 0.
            if (!int.TryParse(dataArray[1], out scoreTemp))
            {
                scoreTemp = 0;
            }

            bestScoreLabel.Text = scoreTemp.ToString();

            // An int's text is never empty, so this returns true.
            return bestScoreLabel.Text.Length > 0;
        }

        /// <summary>
        /// Get soundLevel from file
        /// </summary> 
        async Task<bool> GetSoundLevel()
        {
            string text = "";
            // The value -1 survives only when the file is missing or empty; the range check below
            // then replaces it with 70 and writes 70 to the file.
            soundLevelValue = -1;

            // read soundSettings file
            if (await fileAccess.ExistsAsync(soundLevelFile))
            {
                text = await fileAccess.ReadTextAsync(soundLevelFile);
            }

            // getSettings from file
            if (text != "")
            {
                // Text that fails to parse leaves 0, because double.TryParse sets its out value to
                // 0 on failure. Since 0 is in range, the sound stays off instead of being reset.
                double.TryParse(text, out soundLevelValue);
            }

            // validate soundLevel and save input in file.
            if (soundLevelValue < 0 | soundLevelValue > 100)
            {
                // Values outside 0 to 100, such as 150, are replaced by 70 and saved.
                soundLevelValue = 70;
                await fileAccess.WriteTextAsync(soundLevelFile, soundLevelValue.ToString());
            }

            // The player is rebuilt with the level read here; AnimateMenu rebuilds it again after
            // the slider changes.
            wavPlayer = new WavPlayer(soundLevelValue, 200);
            soundSlider.Value = soundLevelValue;

            return soundLevelValue > 0;
        }
    }
}
