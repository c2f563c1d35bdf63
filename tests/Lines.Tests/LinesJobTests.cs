/*
 * Plays the Lines jobs end to end on a started app. Each test opens a LinesGame, writes the board
 * and score straight into MainPage's private fields, and taps views as a player would. It then
 * waits for labels, panels or the files in the game's folder to change. Tests that need saved
 * state pass their own folder, and a second LinesGame on that folder checks what the first left.
 * The Lines collection keeps these tests from running in parallel with LinesRuleTests, which share
 * the same static loop.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Lines.Platform;
using Xamarin.Forms;
using Xunit;

namespace Lines.Tests
{
    /// <summary>
    /// The Lines jobs, played through the example host and MainPage as App creates it.
    /// </summary>
    [Collection("Lines")]
    public class LinesJobTests
    {
        /// <summary>
        /// A full board with no line: colour (3 × row + column) mod 7 differs along every line.
        /// </summary>
        static Dictionary<int, byte> FullBoardWithout(params int[] empty)
        {
            // Along a row the colour index steps by 1, along a column by 3 and along the diagonals
            // by 4 or 2. Each step is nonzero mod 7, so no five cells in a line match. For cell 80
            // (row 8, column 8): (24 + 8) mod 7 + 1 = 5.
            return Enumerable.Range(0, 81).Where(i => !empty.Contains(i))
                .ToDictionary(i => i, i => (byte)((3 * (i / 9) + i % 9) % 7 + 1));
        }

        static void SetScore(LinesGame game, int score)
        {
            FieldInfo field = typeof(MainPage).GetField("score", BindingFlags.NonPublic | BindingFlags.Instance);
            // Writes the private score field on the loop thread through Do.
            game.Do(() => field.SetValue(game.Page, score));
        }

        /// <summary>
        /// Only cell 80 is empty, and moving the ball from 79 leaves 79 as the one free cell. The
        /// new balls that come after a move without a line then fill the board. Waits up to 30
        /// seconds for the name grid.
        /// </summary>
        static void MoveToGameOver(LinesGame game, int score)
        {
            game.SetBoard(FullBoardWithout(80));
            SetScore(game, score);
            game.TapBall(79);
            game.TapCell(80);
            LinesGame.WaitFor(() => game.On(() => game.Named<View>("whatIsYourNameGrid").IsVisible), 30);
        }

        static Button ButtonIn(LinesGame game, string panel, string text)
        {
            // Searches every descendant of the named panel; Single fails unless exactly one button
            // has that text.
            return game.On(() => game.Named<Element>(panel).Descendants().OfType<Button>().Single(b => b.Text == text));
        }

        [Fact]
        public void StartShowsBoardNextColoursBestScoreAndDefaultSound()
        {
            // A fresh temp folder, so these are the values a first start shows and writes: three
            // balls, best score 746, and sound level 70 both in the slider and in SLF.
            using (var game = new LinesGame())
            {
                Assert.Equal(3, game.Balls);
                var next = game.Field<Image[,]>("nextEllipseArray");
                // Each of the three next slots must show exactly one of the colour images 1 to 7.
                Assert.Equal(3, game.On(() => Enumerable.Range(0, 3).Count(slot => Enumerable.Range(1, 7).Count(c => next[c, slot].IsVisible) == 1)));
                Assert.Equal("746", game.On(() => game.Named<Label>("bestScoreLabel").Text));
                Assert.Equal("70", game.File("SLF"));
                Assert.Equal(70, game.On(() => game.Named<Slider>("soundSlider").Value));
            }
        }

        [Fact]
        public void TappedBallBouncesWithSoundUntilAnotherIsChosen()
        {
            using (var game = new LinesGame())
            {
                game.SetBoard(new Dictionary<int, byte> { { 40, 1 }, { 50, 2 } });
                game.TapBall(40);
                var animate = game.Field<bool[]>("animate");
                LinesGame.WaitFor(() => game.File("sound.wav") != null);
                Assert.True(game.On(() => animate[40]));
                // Skip(44) passes over the canonical 44-byte WAV header, so a nonzero byte means
                // the written sound is not silent.
                Assert.Contains(File.ReadAllBytes(Path.Combine(game.Folder, "sound.wav")).Skip(44), b => b != 0);

                // Choosing another ball stops the first bounce and moves the selection, which then
                // reads {1, 50}.
                game.TapBall(50);
                Assert.False(game.On(() => animate[40]));
                Assert.True(game.On(() => animate[50]));
                Assert.Equal(new byte[] { 1, 50 }, game.Field<byte[]>("selectedBall"));
            }
        }

        [Fact]
        public void BallWalksToReachableCellAndThreeNewBallsCome_UnreachableCellChangesNothing()
        {
            using (var game = new LinesGame())
            {
                game.SetBoard(new Dictionary<int, byte> { { 0, 1 } });
                game.TapBall(0);
                // Cell 8 ends row 0 and is reached along the empty row.
                game.TapCell(8);
                // four balls: the one that moved and three new ones, which may land on the cell it left
                LinesGame.WaitFor(() => game.Balls == 4 && !game.Field<bool>("isBallMovingToSelectedCell"));
                Assert.Equal(1, game.Cells[8]);

                // Balls at 1 and 9 wall in the corner ball at 0, so cell 40 cannot be reached.
                game.SetBoard(new Dictionary<int, byte> { { 0, 1 }, { 1, 2 }, { 9, 3 } });
                game.TapBall(0);
                game.TapCell(40);
                // Nothing moves and no new balls come: still three balls, and the ball at 0 stays
                // where it is and stays selected.
                Assert.False(game.Field<bool>("isBallMovingToSelectedCell"));
                Assert.Equal(3, game.Balls);
                Assert.Equal(1, game.Cells[0]);
                Assert.Equal(new byte[] { 1, 0 }, game.Field<byte[]>("selectedBall"));
            }
        }

        [Fact]
        public void FiveInARowVanishAndScoreTen()
        {
            using (var game = new LinesGame())
            {
                // Row 0 holds four balls of colour 4 in cells 0 to 3; moving the one at 13 into
                // cell 4 makes five.
                game.SetBoard(new Dictionary<int, byte> { { 0, 4 }, { 1, 4 }, { 2, 4 }, { 3, 4 }, { 13, 4 } });
                game.TapBall(13);
                game.TapCell(4);
                // Both labels are polled because they change after the tap returns, the gain first
                // and then the total.
                LinesGame.WaitFor(() => game.On(() => game.Named<Label>("newScoreLabel").Text) == "+10");
                LinesGame.WaitFor(() => game.On(() => game.Named<Label>("scoreLabel").Text) == "10");
                Assert.Equal(10, game.Score);
                Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(0, game.Cells[i]));
            }
        }

        [Fact]
        public void FullBoardEndsGameAndNameLandsInBestResults()
        {
            string folder;
            using (var game = new LinesGame())
            {
                folder = game.Folder;
                // 800 is above the 746 best score a fresh folder starts with.
                MoveToGameOver(game, 800);
                LinesGame.WaitFor(() => game.On(() => game.Named<View>("nameDialogPanel").IsVisible));
                Assert.Equal("800", game.On(() => game.Named<Label>("finalScoreLabel").Text));
                game.Do(() => game.Named<Entry>("nameInputEntry").Text = "Ann");
                game.Click(game.Named<Button>("inputButton"));
                LinesGame.WaitFor(() => game.On(() => game.Named<View>("recordsGrid").IsVisible));
                // The new entry heads BRT1, and the default Professional entry stays in the file.
                Assert.StartsWith("Ann|800|", game.File("BRT1"));
                Assert.Contains("|Professional|746|", game.File("BRT1"));

                game.Menu("menuNewGameImage");
                Assert.Equal(3, game.Balls);
                Assert.Equal(0, game.Score);
            }
            // A second game on the same folder shows 800 as best, so the result was read back from
            // the files.
            using (var next = new LinesGame(folder))
            {
                Assert.Equal("800", next.On(() => next.Named<Label>("bestScoreLabel").Text));
            }
        }

        [Fact]
        public void HamburgerOpensAndClosesMenu_ClosingSavesSoundLevel()
        {
            using (var game = new LinesGame())
            {
                game.Tap("humburgerImage");
                LinesGame.WaitFor(() => game.Field<bool>("isMenuOpened"));
                // Open means menuGrid is shown and the menuWidth column has a positive width.
                Assert.True(game.On(() => game.Named<View>("menuGrid").IsVisible && game.Field<ColumnDefinition>("menuWidth").Width.Value > 0));

                game.Do(() => game.Named<Slider>("soundSlider").Value = 30);
                // Closing the menu saves the slider level, 30, into SLF.
                game.Tap("menuHumburgerImage");
                LinesGame.WaitFor(() => !game.On(() => game.Named<View>("menuGrid").IsVisible));
                Assert.Equal("30", game.File("SLF"));
            }
        }

        [Fact]
        public void NewGameClearsBoardAndScore()
        {
            using (var game = new LinesGame())
            {
                // A nearly full board with no lines and a score of 50; the new game must bring
                // back three balls, a zero score and a "0" label.
                game.SetBoard(FullBoardWithout(0, 1, 2, 3, 4, 5));
                SetScore(game, 50);
                game.Menu("menuNewGameImage");
                Assert.Equal(3, game.Balls);
                Assert.Equal(0, game.Score);
                Assert.Equal("0", game.On(() => game.Named<Label>("scoreLabel").Text));
            }
        }

        [Fact]
        public void RulesThenBackReturnsToRunningGame()
        {
            using (var game = new LinesGame())
            {
                // Cells returns a copy, so the board can be compared after the rules panel is
                // left.
                byte[] board = game.Cells;
                game.Menu("menuHelpImage");
                Assert.True(game.On(() => game.Named<View>("gameRulesGrid").IsVisible && !game.Named<View>("gameGrid").IsVisible));
                LinesGame.WaitFor(() => !game.Field<bool>("isMenuOpened"));

                game.Menu("menuBackInGameImage");
                Assert.True(game.On(() => game.Named<View>("gameGrid").IsVisible && !game.Named<View>("gameRulesGrid").IsVisible));
                Assert.Equal(board, game.Cells);
            }
        }

        [Fact]
        public void ScoresShowTableWithDates_TamperedFileIsReplaced()
        {
            // A named folder lets the second game reopen the files the first one wrote.
            string folder = Path.Combine(Path.GetTempPath(), "lines-" + System.Guid.NewGuid());
            using (var game = new LinesGame(folder))
            {
                game.Menu("menuBestResultsImage");
                LinesGame.WaitFor(() => game.On(() => game.Named<View>("recordsGrid").IsVisible));
                var table = game.Field<Label[,]>("scoresTableContent");
                // Row 1 of the table is the default entry; rows 2 to 10, Range(2, 9), are empty
                // and show "-" in column 3.
                LinesGame.WaitFor(() => game.On(() => table[1, 1].Text) == "Professional");
                Assert.Equal(new[] { "Professional", "746", "10/01/2016" }, game.On(() => new[] { table[1, 1].Text, table[1, 2].Text, table[1, 3].Text }));
                Assert.All(Enumerable.Range(2, 9), row => Assert.Equal("-", game.On(() => table[row, 3].Text)));
            }

            // The default score is raised to 9999 by hand; the reopened game still shows 746, and
            // BRT1 holds 746 again.
            File.WriteAllText(Path.Combine(folder, "BRT1"), File.ReadAllText(Path.Combine(folder, "BRT1")).Replace("|746|", "|9999|"));
            using (var game = new LinesGame(folder))
            {
                Assert.Equal("746", game.On(() => game.Named<Label>("bestScoreLabel").Text));
                Assert.Contains("|746|", game.File("BRT1"));
            }
        }

        [Fact]
        public void SaveWritesSlotOneShiftsOlderSlotsAndChecksum()
        {
            using (var game = new LinesGame())
            {
                // Two saves follow, scored 24 and then 12. Slot one is fields 0 to 91, with cells
                // from field 5 and the score at 91, and slot two starts at 92. 460 / 92 gives 5
                // slots, and field 460 is the checksum.
                game.SetBoard(new Dictionary<int, byte> { { 10, 2 }, { 20, 3 } });
                SetScore(game, 24);
                game.Menu("menuSaveImage");
                LinesGame.WaitFor(() => game.File("SGF001") != null);
                lock (game.Alerts) Assert.Contains(game.Alerts, a => a.Title == "Save game");

                game.SetBoard(new Dictionary<int, byte> { { 30, 5 } });
                SetScore(game, 12);
                game.Menu("menuSaveImage");
                // Polled until slot one holds the second save's score, since the file is written
                // after the tap returns.
                LinesGame.WaitFor(() => game.File("SGF001").Split('|')[91] == "12");
                string[] fields = game.File("SGF001").Split('|');
                Assert.Equal(461, fields.Length);
                Assert.Equal("5", fields[5 + 30]);
                Assert.Equal("2", fields[92 + 5 + 10]);
                Assert.Equal("24", fields[92 + 91]);
                // Here the checksum is the two scores plus 1851, the value a file of zeros carries
                // (see the end of this test): 12 + 24 + 1851 = 1887.
                Assert.Equal((12 + 24 + 1851).ToString(), fields[460]);

                // the load panel finds the file right and leaves it as it is
                string saved = game.File("SGF001");
                game.Menu("menuLoadImage");
                LinesGame.WaitFor(() => game.On(() => game.Named<View>("loadGameGrid").IsVisible));
                Assert.Equal(saved, game.File("SGF001"));

                // a damaged file is replaced by an empty one with its checksum
                game.Click(ButtonIn(game, "loadGameGrid", "Cancel"));
                // Only the score changes, from 12 to 13, so field 460 no longer agrees with the
                // rest.
                fields[91] = "13";
                File.WriteAllText(Path.Combine(game.Folder, "SGF001"), string.Join("|", fields));
                game.Menu("menuLoadImage");
                string empty = string.Concat(Enumerable.Repeat("0|", 460)) + "1851";
                LinesGame.WaitFor(() => game.File("SGF001") == empty);
            }
        }

        [Fact]
        public void LoadRestoresChosenSlot_CancelLeavesGame_NoFileSaysSo()
        {
            using (var game = new LinesGame())
            {
                // No save exists yet, so opening the load panel brings an alert titled Load game.
                game.Menu("menuLoadImage");
                LinesGame.WaitFor(() => { lock (game.Alerts) return game.Alerts.Any(a => a.Title == "Load game"); });

                game.SetBoard(new Dictionary<int, byte> { { 10, 2 } });
                SetScore(game, 42);
                game.Menu("menuSaveImage");
                LinesGame.WaitFor(() => game.File("SGF001").Split('|')[91] == "42");
                game.SetBoard(new Dictionary<int, byte> { { 70, 6 } });
                SetScore(game, 10);
                game.Menu("menuSaveImage");
                // After these two saves, slot one holds score 10 and slot two the older 42.
                LinesGame.WaitFor(() => game.File("SGF001").Split('|')[91] == "10");
                byte[] next = game.Field<byte[]>("nextColorArray");

                game.SetBoard(new Dictionary<int, byte> { { 40, 1 } });
                game.Menu("menuLoadImage");
                LinesGame.WaitFor(() => game.On(() => game.Named<View>("loadGameGrid").IsVisible));
                // Cancel closes the panel and keeps the board, with its ball at 40.
                game.Click(ButtonIn(game, "loadGameGrid", "Cancel"));
                Assert.False(game.On(() => game.Named<View>("loadGameGrid").IsVisible));
                Assert.Equal(1, game.Cells[40]);

                game.Menu("menuLoadImage");
                LinesGame.WaitFor(() => game.On(() => game.Named<View>("loadGameGrid").IsVisible));
                Assert.StartsWith("2 - ", game.On(() => game.Named<Label>("loadingDialogLine2").Text));
                // Tapping savedGame1 picks the older save, scored 42, which Load restores with its
                // single ball at 10.
                game.Tap(game.On(() => game.Named<Grid>("savedGamesConteinerGrid").Children.OfType<BoxView>().Single(b => b.StyleId == "savedGame1")));
                game.Click(ButtonIn(game, "loadGameGrid", "Load"));
                LinesGame.WaitFor(() => game.Cells[10] == 2);
                Assert.Equal(1, game.Balls);
                Assert.Equal(42, game.Score);

                game.Menu("menuLoadImage");
                LinesGame.WaitFor(() => game.On(() => game.Named<View>("loadGameGrid").IsVisible));
                // With no tap, the reopened panel loads the newest save, scored 10.
                game.Click(ButtonIn(game, "loadGameGrid", "Load"));
                LinesGame.WaitFor(() => game.Cells[70] == 6);
                Assert.Equal(10, game.Score);
                Assert.Equal(next, game.Field<byte[]>("nextColorArray"));
            }
        }

        [Fact]
        public void SliderShowsLevelAndIconBand_ZeroMutes()
        {
            using (var game = new LinesGame())
            {
                game.Tap("humburgerImage");
                LinesGame.WaitFor(() => game.Field<bool>("isMenuOpened"));
                // One icon per band, lowest band first.
                var icons = new[] { "menuSound03Image", "menuSound13Image", "menuSound23Image", "menuSound33Image" };
                foreach (var level in new[] { 0, 20, 50, 90 })
                {
                    game.Do(() => game.Named<Slider>("soundSlider").Value = level);
                    Assert.Equal(level.ToString(), game.On(() => game.Named<Label>("soundLevelLabel").Text));
                    // 0 is band 0, under 33 is band 1, under 66 is band 2, anything else band 3;
                    // e.g. 50 shows only menuSound23Image.
                    int band = level == 0 ? 0 : level < 33 ? 1 : level < 66 ? 2 : 3;
                    Assert.Equal(icons.Select((name, i) => i == band), game.On(() => icons.Select(name => game.Named<Image>(name).IsVisible).ToArray()));
                }

                game.Do(() => game.Named<Slider>("soundSlider").Value = 0);
                game.Tap("menuHumburgerImage");
                // With 0 saved in SLF, the sound written for a tapped ball has only zero bytes
                // after its header.
                LinesGame.WaitFor(() => game.File("SLF") == "0");
                game.SetBoard(new Dictionary<int, byte> { { 40, 1 } });
                game.TapBall(40);
                LinesGame.WaitFor(() => game.File("sound.wav") != null);
                Assert.All(File.ReadAllBytes(Path.Combine(game.Folder, "sound.wav")).Skip(44), b => Assert.Equal(0, b));
            }
        }

        [Fact]
        public void FourthGameOverAsksForRating_OtherGameOversAndNewGamesAskForAds()
        {
            string folder = Path.Combine(Path.GetTempPath(), "lines-" + System.Guid.NewGuid());
            Directory.CreateDirectory(folder);
            // NOG2 starts at 4, so the next game over makes it 5.
            File.WriteAllText(Path.Combine(folder, "NOG2"), "4");
            using (var game = new LinesGame(folder))
            {
                // The test expects the host's IAdInterstitial to be a PrintedAd, whose Shown
                // counts the ads shown.
                var ads = (PrintedAd)DependencyService.Get<IAdInterstitial>();
                MoveToGameOver(game, 5);
                // At a count of 5 the game asks for a rating and shows no ad.
                LinesGame.WaitFor(() => { lock (game.Alerts) return game.Alerts.Any(a => a.Title == "Rate the game"); });
                Assert.Equal(0, ads.Shown);
                Assert.Equal("5", game.File("NOG2"));

                game.Menu("menuNewGameImage");
                // Read after the new game, since a new game may itself show an ad.
                int shown = ads.Shown;
                MoveToGameOver(game, 5);
                // The game over that makes the count 6 shows one ad.
                LinesGame.WaitFor(() => ads.Shown == shown + 1);
                Assert.Equal("6", game.File("NOG2"));

                // Up to six new games, stopping as soon as one shows an ad; at least one of them
                // must.
                for (int i = 0; i < 6 && ads.Shown == shown + 1; i++)
                    game.Menu("menuNewGameImage");
                Assert.True(ads.Shown > shown + 1);
            }
        }
    }
}
