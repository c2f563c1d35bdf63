/*
 * Runs a board game on a 9 by 9 grid: it builds the page, keeps the board state, and handles taps,
 * moves, line removal and scoring. cellsArray holds each cell's ball color (0 empty, 1 to 7 a
 * color) in row-major order, and every cell has one preloaded image per color in ellipseArray,
 * which is shown or hidden to draw the board. Tapping a ball selects it and starts
 * AnimateBallSelection. Tapping a cell starts AnimatePathAsync, which walks the ball along the
 * path from gameActions; FindBallsToBeDeleted then marks lines of five or more for
 * AnimateLineAsync to remove and score, or GetNewBalls adds three balls. The per-cell animate,
 * isBallAnimating and ballsToBeDeleted flags, together with selectedBall and isLineAnimating,
 * coordinate these async void methods, which their callers start without awaiting.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using Xamarin.Forms;
using Lines.Strings;
using System.Resources;

namespace Lines
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Names of the files kept through fileAccess: saved games, best results, the best-results
        /// checksum and the sound level.
        /// </summary>
        string savedGamesFile = "SGF001";
        FileAccess fileAccess = new FileAccess();    
        string bestResultsFile = "BRT1";
        string securityFile = "BRTII1";
        string soundLevelFile = "SLF";

        bool isGameGoing = true;                        // don't show back of game menu btn if there is no game
        byte selectedGame;                              // game number of saved game
        /// <summary>
        /// Number of filled save slots counted by FillSavedGamesTable; OnSavedGameSelected ignores
        /// slots at or beyond it.
        /// </summary>
        byte numberOfSavedGames;
        /// <summary>
        /// Sound level from 0 to 100 set by the slider; at 0, AnimatePathAsync skips the move
        /// sound.
        /// </summary>
        double soundLevelValue;
        bool isMenuOpened;                              // indicating if menu is off or opened

        int score;
        const byte nameColNumber = 1;
        const byte scoreColNumber = 2;
        const byte dateColNumber = 3;

        /// <summary>
        /// Indexed [color, cell]: row 0 is unused, and rows 1 to 7 hold one image per color for
        /// each of the 81 cells. A cell shows a ball by making the image of its color visible.
        /// </summary>
        Image[,] ellipseArray = new Image[8, 81];
        /// <summary>
        /// One container grid per cell holds its seven images. Bounce animations move the
        /// container, so whichever color is visible moves with it.
        /// </summary>
        Grid[] ellipseContainerArray = new Grid[81];
        /// <summary>
        /// The three next-ball preview slots, indexed [color, slot] like ellipseArray.
        /// </summary>
        Image[,] nextEllipseArray = new Image[8, 3];
        /// <summary>
        /// Indexed [row, column]: rows 1 to 10 are the records, and columns 1 to 3 match the name,
        /// score and date constants above.
        /// </summary>
        Label[,] scoresTableContent = new Label[11, 4];

        byte[] nextColorArray = new byte[3];
        /// <summary>
        /// Board state, with cell = row * 9 + column; for example, cell 40 is row 4, column 4.
        /// </summary>
        byte[] cellsArray = new byte[81];
        /// <summary>
        /// [0] is 1 while a ball is selected and 0 otherwise. [1] is the selected cell, which is
        /// kept after deselection so its animate flag can still be cleared.
        /// </summary>
        byte[] selectedBall = new byte[2];
        /// <summary>
        /// Cells in completed lines, set by FindBallsToBeDeleted and cleared by AnimateLineAsync
        /// when those balls are removed; SaveGame waits until all are false.
        /// </summary>
        bool[] ballsToBeDeleted = new bool[81];
        /// <summary>
        /// animate[i] asks the bounce loop for cell i to keep running, while isBallAnimating[i] is
        /// true only while that loop is running, so a new loop can wait for the old one to end.
        /// </summary>
        bool[] animate = new bool[81];
        bool[] isBallAnimating = new bool[81];
        BoxView[] savedGameBoxViewArray = new BoxView[5];
        /// <summary>
        /// Set while the app is in the background; the non-Windows bounce loop stays silent then.
        /// </summary>
        bool isAppSleep = false;
        bool isWinOS = false;

        /// <summary>
        /// Blocks further cell taps while a move is running; AnimatePathAsync clears it at the end.
        /// </summary>
        bool isBallMovingToSelectedCell = false;

        WavPlayer wavPlayer;
        GameActions gameActions;

        /// <summary>
        /// OnPageSizeChanged scales these against the page: in the width-driven case, content width
        /// is Width * 290 / 310 and ball width is Width * 27 / 310.
        /// </summary>
        const int POLE_WIDTH = 290;
        const int BORDER_WIDTH = 20;
        const int GAP_HEIGH = 9;
        const int BALL_WIDTH = 27;
        const double ANIM_DISTANCE = 2.5;

        /// <summary>
        /// Base unit for motion and sizes, recomputed by OnPageSizeChanged. A bounce moves one
        /// unit, menu rows are 15 units tall and the open menu is 80 units wide.
        /// </summary>
        double animationDistanse = 5;
        double fontSize;
        /// <summary>
        /// True while AnimateLineAsync removes a line; the bounce loops skip their sound during
        /// that time.
        /// </summary>
        bool isLineAnimating = false;
        /// <summary>
        /// Cells on the current move's path, as returned by gameActions.findPath. OnEllipseTapped
        /// ignores balls on these cells, and AnimatePathAsync clears the array when the move ends.
        /// </summary>
        bool[] pathArray = new bool[81];

        public MainPage()
        {
            BackgroundColor = Color.Black;
            InitializeComponent();
            // InitializeUIAsync is async void and isn't awaited, so the constructor returns at its
            // first unfinished await and the rest of the setup continues later on the UI thread.
            InitializeUIAsync();
        }

        private async void InitializeUIAsync()
        {
            // preload resources
            ImageSource[] imageSourceArray = new ImageSource[8];

            // gameOverGrid covers the page during loading and is hidden again at the end of this
            // method, together with the activity indicator and loading text.
            gameOverGrid.IsVisible = true;
            // OnPlatform's third argument applies to Windows, so isWinOS is true only there.
            isWinOS = Device.OnPlatform(false, false, true);

            gameActions = new GameActions();

            this.Disappearing += MainPage_Disappearing;

            //Init colors here instead of async to prevent new colors when closing menu
            BmpMaker bmpMaker = new BmpMaker(1, 255);
            backgroundImage.Source = bmpMaker.MakeVerticalGradient(Color.FromHex("7CC2F3"), Color.FromHex("EAF5FD"));
            
            // Each image source is created by ImageSource.FromResource on a worker task and
            // assigned when that task completes.
            poleImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.Pole.png", typeof(MainPage));
            });
            humburgerImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.Humburger.png", typeof(MainPage));
            });            

            menuHumburgerImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuHumburger.png", typeof(MainPage));
            });

            menuNewGameImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuNewGame.png", typeof(MainPage));
            });

            menuBackInGameImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuBack.png", typeof(MainPage));
            });

            menuHelpImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuHelp.png", typeof(MainPage));
            });

            menuBestResultsImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuResults.png", typeof(MainPage));
            });

            nextColorImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.NextColorBackground.png", typeof(MainPage));
            });

            menuSaveImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuSave.png", typeof(MainPage));
            });

            menuLoadImage.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuLoad.png", typeof(MainPage));
            });

            menuSound03Image.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuSound0_3.png", typeof(MainPage));
            });

            menuSound13Image.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuSound1_3.png", typeof(MainPage));
            });

            menuSound23Image.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuSound2_3.png", typeof(MainPage));
            });

            menuSound33Image.Source = await Task.Factory.StartNew(() =>
            {
                return ImageSource.FromResource("Lines.Images.menuSound3_3.png", typeof(MainPage));
            });

            for (int i = 0; i < 81; i++)
            {
                string boxName;
                
                // Names always have two digits (cell00 to cell80) because OnCellTapped reads the
                // cell number from the last two characters; i % 9 and i / 9 then place cell 40 at
                // column 4, row 4.
                if (i < 10) {
                    boxName = "cell0" + i.ToString();
                }
                else
                {
                    boxName = "cell" + i;
                }

                CustomBoxView tempBox = new CustomBoxView()
                {
                    StyleId = boxName
                };

                // On Windows the custom box's Pressed event is used, and other platforms get a tap
                // gesture recognizer; both call OnCellTapped.
                if (Device.OnPlatform(false, false, true))
                {
                    tempBox.Pressed += OnCellTapped;
                }
                else {
                    var tapGestureRecof = new TapGestureRecognizer();
                    tapGestureRecof.Tapped += OnCellTapped;
                    tempBox.GestureRecognizers.Add(tapGestureRecof);
                }
                
                poleGrid.Children.Add(tempBox, i % 9, i / 9);
            }

            // These containers are added after the boxes, so they are drawn above them in the same
            // grid cells.
            for (int i = 0; i < 81; i++)
            {
                Grid tempGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    RowSpacing = 0,
                    ColumnSpacing = 0
                };

                // Binding to ellipse00's WidthRequest lets OnPageSizeChanged resize every
                // container by setting that one value.
                tempGrid.SetBinding(Grid.WidthRequestProperty, new Binding("WidthRequest", source: ellipse00));

                poleGrid.Children.Add(tempGrid, i % 9, i / 9);
                ellipseContainerArray[i] = tempGrid;
            }

            nameInputEntry.Text = "";
            // Five invisible boxes in the load dialog catch taps on the saved-game lines; their
            // StyleIds end in the slot digit that OnSavedGameSelected reads.
            for (int i = 0; i < 5; i++)
            {
                BoxView boxViewTemp = new BoxView
                {
                    StyleId = "savedGame" + i.ToString(),
                    Color = Color.White,
                    Opacity = 0                    
                };

                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += OnSavedGameSelected;
                boxViewTemp.GestureRecognizers.Add(tapGestureRecognizer);

                savedGamesConteinerGrid.Children.Add(boxViewTemp, 0, i);
                savedGameBoxViewArray[i] = boxViewTemp;
            }

            savedGameBoxViewArray[0].Opacity = 0.4;
            
            for(int i = 1; i <8; i++)
            {
                imageSourceArray[i] = null;
            }
            
            // preload ball images for animation
            imageSourceArray[1] = ImageSource.FromResource("Lines.Images.redEllipse.png", typeof(MainPage));
            imageSourceArray[2] = ImageSource.FromResource("Lines.Images.greenEllipse.png", typeof(MainPage));
            imageSourceArray[3] = ImageSource.FromResource("Lines.Images.yellowEllipse.png", typeof(MainPage));
            imageSourceArray[4] = ImageSource.FromResource("Lines.Images.maroonEllipse.png", typeof(MainPage));
            imageSourceArray[5] = ImageSource.FromResource("Lines.Images.purpleEllipse.png", typeof(MainPage));
            imageSourceArray[6] = ImageSource.FromResource("Lines.Images.blueEllipse.png", typeof(MainPage));
            imageSourceArray[7] = ImageSource.FromResource("Lines.Images.cyanEllipse.png", typeof(MainPage));
                        
            // Indices 0 to 80 are board cells and 81 to 83 are the three preview slots, and each
            // gets one image per color 1 to 7, for 588 images in all.
            for (int i = 0; i < 84; i++)
            {
                for (int j = 1; j < 8; j++)
                {
                    // StyleId is "ellipse" followed by the color digit and two cell digits. Color
                    // 3 in cell 47 gives "ellipse347", and OnEllipseTapped reads 47 back from the
                    // last two characters.
                    CustomImage imageTemp = new CustomImage
                    {
                        Source = await Task.Factory.StartNew(() =>
                        {
                            return imageSourceArray[j];
                        }),

                        IsVisible = true,
                        StyleId = "ellipse" + j.ToString() + i / 10 + i % 10,
                        VerticalOptions = LayoutOptions.Center,
                    };

                    if (i < 81)
                    {
                        if (isWinOS)
                        {
                            imageTemp.Pressed += OnEllipseTapped;
                        }
                        else
                        {
                            var tapGestureRecognizer = new TapGestureRecognizer();
                            tapGestureRecognizer.Tapped += OnEllipseTapped;
                            imageTemp.GestureRecognizers.Add(tapGestureRecognizer);
                        }
                        
                        ellipseContainerArray[i].Children.Add(imageTemp);

                        // show balls after container added to ellipseArray
                        while (imageTemp.Width <= 0)
                        {
                            await Task.Delay(1);
                        }
                        imageTemp.IsVisible = false;

                        // save image in array before animating picture
                        ellipseArray[j, i] = imageTemp;
                    }
                    else
                    {
                        imageTemp.IsVisible = false;
                        imageTemp.HorizontalOptions = LayoutOptions.Center;
                        // Preview images share the ball width through the same binding and sit in
                        // columns 0 to 2 of nextColorGrid.
                        imageTemp.SetBinding(Image.WidthRequestProperty, new Binding("WidthRequest", source: ellipse00));

                        nextColorGrid.Children.Add(imageTemp, i - 81, 0);
                        nextEllipseArray[j, i - 81] = imageTemp;
                    }
                    
                }
            }

            // Awaited so that the best-score label is filled, rebuilding the result files if
            // needed, before the scores table is built.
            await GetBestResult();

            for (int i = 1; i < 4; i++)
            {
                for (int j = 1; j < 11; j++)
                {
                    // Builds thirty labels for rows 1 to 10 and columns 1 to 3, with font size
                    // bound to bestResultTextLabel so that OnPageSizeChanged resizes them all.
                    Label labelTemp = new Label
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        TextColor = Color.Black,
                        LineBreakMode = LineBreakMode.TailTruncation
                    };

                    labelTemp.SetBinding(Label.FontSizeProperty, new Binding("FontSize", source: bestResultTextLabel));

                    bestResultsGrid.Children.Add(labelTemp, i, j);
                    scoresTableContent[j, i] = labelTemp;

                }
                
            }
            
            // clearing field and get new balls
            for (int i = 0; i < 81; i++)
            {
                cellsArray[i] = 0;
                ballsToBeDeleted[i] = false;
            }
            
            // New colors from 1 to 7 are drawn before GetNewBalls, which places them and draws the
            // next three.
            Random rnd = new Random();
            nextColorArray[0] = Convert.ToByte(rnd.Next(1, 8));
            nextColorArray[1] = Convert.ToByte(rnd.Next(1, 8));
            nextColorArray[2] = Convert.ToByte(rnd.Next(1, 8));
            
            GetNewBalls();
            
            DependencyService.Get<IAdInterstitial>().LoadAd();
            // Reading the sound level creates wavPlayer, which the bounce loop and
            // AnimatePathAsync play through.
            await GetSoundLevel();

            // end of loading, hide loading dialog over page
            activityIndicator.IsVisible = false;
            loadingText.IsVisible = false;
            gameOverGrid.IsVisible = false;

        }

        private void MainPage_Disappearing(object sender, EventArgs e)
        {
            // Clearing the selected cell's flag ends its bounce loop when the page goes away; the
            // selection itself remains.
            animate[selectedBall[1]] = false;
        }

        /// <summary>
        /// Fits the board to the page. The test Width / 310 * 385 &lt; Height picks the
        /// width-driven branch when the page is taller than 385/310 of its width. For example,
        /// Width 310 and Height 500 give content 290 wide and 363 high, fontSize 290 / 32 ≈ 9.06,
        /// balls 27 wide and animationDistanse 2.5. Otherwise sizes follow Height / 383, so Height
        /// 383 also gives a 290 by 363 content area.
        /// </summary>
        void OnPageSizeChanged(object sender, EventArgs args)
        {
            // For page vertical
            if (Width / (POLE_WIDTH + BORDER_WIDTH) * 385 < Height)
            {
                contentHorizontalSize.Width = Width * POLE_WIDTH / (POLE_WIDTH + BORDER_WIDTH);
                contentVerticalSize.Height = Width * 363 / (POLE_WIDTH + BORDER_WIDTH);
                fontSize = Width * POLE_WIDTH / (POLE_WIDTH + BORDER_WIDTH) / 32;
                bestResultTextLabel.FontSize = fontSize;
                scoreLabel.FontSize = fontSize * 1.2;
                ellipse00.WidthRequest = Width * BALL_WIDTH / (POLE_WIDTH + BORDER_WIDTH);
                animationDistanse = Width * ANIM_DISTANCE / (POLE_WIDTH + BORDER_WIDTH);
            }
            // page horizontal
            else
            {
                contentVerticalSize.Height = Height * 363 / 383;
                contentHorizontalSize.Width = Height * POLE_WIDTH / 383;
                fontSize = Height * 363 / 383 / 32;
                bestResultTextLabel.FontSize = fontSize;
                scoreLabel.FontSize = fontSize * 1.2;
                ellipse00.WidthRequest = Height * BALL_WIDTH / 383;
                animationDistanse = Height * ANIM_DISTANCE / 383;
            }

            // The open menu's width, the menu row heights and the two optional buttons follow the
            // new unit; a button hidden with height 0 stays hidden.
            if (isMenuOpened)
            {
                menuWidth.Width = animationDistanse * 80;
            }
            menuButtonHeight.Height = animationDistanse * 15;

            if (backInGameButtonHeight.Height.Value > 0)
            {
                backInGameButtonHeight.Height = animationDistanse * 15;
            }

            if (menuSaveGameButtonHeight.Height.Value > 0)
            {
                menuSaveGameButtonHeight.Height = animationDistanse * 15;
            }
        }

        public async void OnPageSleep()
        {
            // Read by the non-Windows bounce loop to mute its sound while the app sleeps.
            isAppSleep = true;
        }
        
        public async void OnPageResume()
        {
            isAppSleep = false;

            // On Windows phones the ball images are reassigned after resume under a loading cover,
            // which stays up for a fixed 5 seconds.
            if (isWinOS & Device.Idiom == TargetIdiom.Phone)
            {
                // show icons after resume on WP

                // show loading indicator dialog
                activityIndicator.IsVisible = true;
                loadingText.IsVisible = true;
                gameOverGrid.IsVisible = true;

                ImageSource[] imageSourceArray = new ImageSource[8];

                for (int i = 1; i < 8; i++)
                {
                    imageSourceArray[i] = null;
                }
                // preload ball images for animation
                imageSourceArray[1] = ImageSource.FromResource("Lines.Images.redEllipse.png", typeof(MainPage));
                imageSourceArray[2] = ImageSource.FromResource("Lines.Images.greenEllipse.png", typeof(MainPage));
                imageSourceArray[3] = ImageSource.FromResource("Lines.Images.yellowEllipse.png", typeof(MainPage));
                imageSourceArray[4] = ImageSource.FromResource("Lines.Images.maroonEllipse.png", typeof(MainPage));
                imageSourceArray[5] = ImageSource.FromResource("Lines.Images.purpleEllipse.png", typeof(MainPage));
                imageSourceArray[6] = ImageSource.FromResource("Lines.Images.blueEllipse.png", typeof(MainPage));
                imageSourceArray[7] = ImageSource.FromResource("Lines.Images.cyanEllipse.png", typeof(MainPage));

                for (int i = 0; i < 81; i++)
                {
                    for (int j = 1; j < 8; j++)
                    {
                        ellipseArray[j, i].Source = await Task.Factory.StartNew(() =>
                        {
                            return imageSourceArray[j];
                        });

                        // A cell with a ball is shown in its color; the check runs once per color
                        // in the inner loop and sets the same image each time.
                        if (cellsArray[i] > 0)
                        {
                            ellipseArray[cellsArray[i], i].IsVisible = true;
                        }
                    }
                }

                await Task.Delay(5000);

                // hide loading indicator dialog
                activityIndicator.IsVisible = false;
                loadingText.IsVisible = false;
                gameOverGrid.IsVisible = false;
            }
        }
        
        /// <summary>
        /// Drops three balls in the preview colors onto random empty cells and refills each preview
        /// slot with a new random color. It expects at least three empty cells, as AnimatePathAsync
        /// checks before calling it.
        /// </summary>
        private void GetNewBalls()
        {
            Random rnd = new Random();

            for (int i = 0; i < 3; i++)
            {
                byte numberOfEmptyCells = 81;

                foreach (byte item in cellsArray)
                {
                    if (item > 0)
                    {
                        numberOfEmptyCells--;
                    }
                }

                // emptyCellId picks the k-th empty cell, counting from 0, among
                // numberOfEmptyCells; the loop walks the cells and counts empty ones until it
                // reaches that one. For example, with cells 0 and 1 filled and emptyCellId 2, the
                // walk skips empty cells 2 and 3 and places the ball in cell 4.
                int emptyCellId = rnd.Next(Convert.ToInt32(numberOfEmptyCells));
                byte ellipseType;

                byte numberOfVisibleBalls = 0;
                byte j = 0;

                byte selectedCellFlag = 0;

                do
                {
                    if (cellsArray[j] == 0)
                    {
                        if (emptyCellId == numberOfVisibleBalls)
                        {
                            // Better to don't know why this code is so strange here but without it color of new balls can start animating at show
                            ellipseType = nextColorArray[i];
                            ellipseArray[ellipseType, j].IsVisible = true;
                            ellipseArray[ellipseType, j].IsVisible = false;
                            ellipseArray[ellipseType, j].IsVisible = true;

                            // replace colors of balls in nexCell
                            nextColorArray[i] = Convert.ToByte(rnd.Next(1, 8));

                            // set baal on the cell
                            cellsArray[j] = ellipseType;
                            // The old preview color is hidden before the new one is shown, so a
                            // repeated color stays visible.
                            nextEllipseArray[ellipseType, i].IsVisible = false;
                            nextEllipseArray[nextColorArray[i], i].IsVisible = true;

                            selectedCellFlag = 1;
                        }
                        else
                        {
                            numberOfVisibleBalls++;
                        }
                    }
                    j++;
                } while (selectedCellFlag != 1);
            }
        }

        // ball animation and sound player
        private async void AnimateBallSelection(int ballNumber)
        {
            int tryFlag = 0;

            if (isWinOS)
            {
                // Windows moves the container through its margin in 12 ms frames: up half a unit,
                // back, down half a unit, back. Each frame rechecks animate, so a stop takes
                // effect within one frame.
                int delayMS = 12;

                try
                {
                    isBallAnimating[ballNumber] = true;

                    while (animate[ballNumber])
                    {
                        if (!isLineAnimating)
                        {
                            wavPlayer.PlaySound();
                            await Task.Delay(Convert.ToInt32(delayMS * 1.7));
                        }

                        if (animate[ballNumber])
                        {
                            for (int i = 0; i < 9; i++)
                            {
                                await Task.Delay(delayMS);
                                if (!animate[ballNumber])
                                {
                                    break;
                                }
                                ellipseContainerArray[ballNumber].Margin = new Thickness(0, (-i * animationDistanse) / 16, 0,
                                    (i * animationDistanse) / 16);
                            }
                        }

                        if (animate[ballNumber])
                        {
                            for (int i = 1; i < 10; i++)
                            {
                                await Task.Delay(delayMS);
                                if (!animate[ballNumber])
                                {
                                    break;
                                }
                                ellipseContainerArray[ballNumber].Margin = new Thickness(0, (i / 10.0 - 1) * animationDistanse / 1.6, 0,
                                    (1 - i / 10.0) * animationDistanse / 1.6);
                            }
                        }

                        if (animate[ballNumber])
                        {
                            for (int i = 0; i < 9; i++)
                            {
                                await Task.Delay(delayMS);
                                if (!animate[ballNumber])
                                {
                                    break;
                                }
                                ellipseContainerArray[ballNumber].Margin = new Thickness(0, (i * animationDistanse) / 16, 0,
                                    (-i * animationDistanse) / 16);
                            }
                        }

                        if (animate[ballNumber])
                        {
                            for (int i = 1; i < 10; i++)
                            {
                                await Task.Delay(delayMS);
                                if (!animate[ballNumber])
                                {
                                    break;
                                }
                                ellipseContainerArray[ballNumber].Margin = new Thickness(0, (1 - i / 10.0) * animationDistanse / 1.6, 0,
                                    (i / 10.0 - 1) * animationDistanse / 1.6);
                            }
                        }
                    }
                    ellipseContainerArray[ballNumber].Margin = new Thickness(0, 0, 0, 0);
                    isBallAnimating[ballNumber] = false;                    
                }
                catch
                {
                    tryFlag = 1;
                }

                // After an exception the margin is reset after one frame and the loop restarts;
                // the restarted loop keeps running only if animate is still set.
                if (tryFlag == 1)
                {
                    await Task.Delay(delayMS);
                    ellipseContainerArray[ballNumber].Margin = new Thickness(0, 0, 0, 0);
                    AnimateBallSelection(ballNumber);
                }
            }
            else
            {
                // Other platforms use TranslateTo: one unit down and back, then one unit up and
                // back, 120 ms per move. The sound is also muted while the app sleeps.
                isBallAnimating[ballNumber] = true;
                while (animate[ballNumber])
                {
                    if (!isLineAnimating & !isAppSleep)
                    {
                        wavPlayer.PlaySound();
                    }
                    await ellipseContainerArray[ballNumber].TranslateTo(0, animationDistanse, 120);
                    await ellipseContainerArray[ballNumber].TranslateTo(0, 0, 120);

                    if (animate[ballNumber])
                    {
                        await ellipseContainerArray[ballNumber].TranslateTo(0, -animationDistanse, 120);
                        await ellipseContainerArray[ballNumber].TranslateTo(0, 0, 120);
                    }
                }
                isBallAnimating[ballNumber] = false;
            }
        }

        // ellipse in cell tapped
        private async void OnEllipseTapped(object sender, EventArgs args)
        {
            var imageSender = sender as Image;

            int ellipseNumber;
            // The image's StyleId ends in its two-digit cell number, as built in
            // InitializeUIAsync.
            int.TryParse(imageSender.StyleId.Substring(imageSender.StyleId.Length - 2), out ellipseNumber);

            // Taps are ignored on balls about to be removed, on path cells during a move, and on
            // the ball already selected. Tapping cell 47 while 12 is selected stops 12's bounce
            // and sets selectedBall to {1, 47}.
            if (!ballsToBeDeleted[ellipseNumber] && !pathArray[ellipseNumber]
                && (selectedBall[0] != 1 || selectedBall[1] != ellipseNumber))
            {
                animate[selectedBall[1]] = false;
                selectedBall[0] = 1;
                selectedBall[1] = Convert.ToByte(ellipseNumber);

                // Waits for any earlier loop on this cell to end before starting a new one, so
                // only one loop moves the container.
                while (isBallAnimating[ellipseNumber])
                {
                    await Task.Delay(1);
                }
                animate[ellipseNumber] = true;
                AnimateBallSelection(ellipseNumber);
            }
        }

        // cell tapped
        void OnCellTapped(object sender, EventArgs args)
        {
            var boxSender = sender as BoxView;
            int selectedCell;
            int.TryParse(boxSender.StyleId.Substring(boxSender.StyleId.Length - 2), out selectedCell);

            // A move starts only when a ball is selected, the tapped cell isn't the selected one,
            // and no other move is running.
            if (selectedCell != selectedBall[1] && selectedBall[0] == 1 & !isBallMovingToSelectedCell)
            {
                isBallMovingToSelectedCell = true;
                AnimatePathAsync(selectedCell);
            }
        }

        /// <summary>
        /// Moves the selected ball one cell at a time along the marks returned by findPath, then
        /// either removes completed lines, adds three new balls, or ends the game. If no cells are
        /// marked there is no path, and nothing moves.
        /// </summary>
        private async void AnimatePathAsync(int selectedCell)
        {
            // The walk below takes one step per marked cell, so it treats the marks as every cell
            // the ball enters, with the target included and the start excluded.
            pathArray = gameActions.findPath(cellsArray, selectedCell, selectedBall[1]);

            byte numberOfPathCells = 0;

            for (int i = 0; i < 81; i++)
            {
                if (pathArray[i])
                {
                    numberOfPathCells++;
                }
            }

            if (numberOfPathCells > 0)
            {
                selectedBall[0] = 0;
                // Deselects the ball and stops its bounce before it moves.
                animate[selectedBall[1]] = false;

                await Task.Delay(30);

                byte currentTempPosition = (selectedBall[1]);
                byte nextTempPosition = 0;
                byte previousTempPosition;

                // Right needs the cell not to be in column 8, left not in column 0, up not in row
                // 0, and down not in row 8. Later checks override earlier ones, so when several
                // neighbours are marked the priority is down, then up, left, right.
                if ((currentTempPosition + 1) % 9 != 0 && pathArray[currentTempPosition + 1])
                {
                    nextTempPosition = (Convert.ToByte(currentTempPosition + 1));
                }

                if (currentTempPosition % 9 != 0 && pathArray[currentTempPosition - 1])
                {
                    nextTempPosition = (Convert.ToByte(currentTempPosition - 1));
                }

                if (currentTempPosition / 9 != 0 && pathArray[currentTempPosition - 9])
                {
                    nextTempPosition = (Convert.ToByte(currentTempPosition - 9));
                }

                if (currentTempPosition / 9 != 8 && pathArray[currentTempPosition + 9])
                {
                    nextTempPosition = (Convert.ToByte(currentTempPosition + 9));
                }

                MoveBalltoNextPosition(currentTempPosition, nextTempPosition);

                // The step delay is 20 ms on iOS and Android, 70 ms on Windows and 100 ms on
                // Windows phones. On iOS and Android it exceeds the 10 ms that
                // MoveBalltoNextPosition waits before updating cellsArray, so each step sees the
                // previous one finished.
                int delayMs = Device.OnPlatform(20, 20, 70);
                if (delayMs == 70 && Device.Idiom == TargetIdiom.Phone)
                {
                    delayMs = 100;
                }

                if (soundLevelValue > 0)
                {
                    wavPlayer.PlaySound();
                }

                await Task.Delay(delayMs);
                previousTempPosition = currentTempPosition;
                currentTempPosition = nextTempPosition;
                selectedCell = currentTempPosition;

                // Each remaining step also excludes the cell just left, so the ball doesn't step
                // back. For example, with the ball at 10 and marks on 11 and 12, the first step
                // goes to 11 and this loop's single pass goes to 12, not back to 10.
                for (int i = 0; i < numberOfPathCells - 1; i++)
                {
                    if ((currentTempPosition + 1) % 9 != 0 && pathArray[currentTempPosition + 1] &&
                        (currentTempPosition + 1 != previousTempPosition))
                    {
                        nextTempPosition = (Convert.ToByte(currentTempPosition + 1));
                    }

                    if (currentTempPosition % 9 != 0 && pathArray[currentTempPosition - 1] &&
                        (currentTempPosition - 1 != previousTempPosition))
                    {
                        nextTempPosition = (Convert.ToByte(currentTempPosition - 1));
                    }

                    if (currentTempPosition / 9 != 0 && pathArray[currentTempPosition - 9] &&
                        (currentTempPosition - 9 != previousTempPosition))
                    {
                        nextTempPosition = (Convert.ToByte(currentTempPosition - 9));
                    }

                    if (currentTempPosition / 9 != 8 && pathArray[currentTempPosition + 9] &&
                        (currentTempPosition + 9 != previousTempPosition))
                    {
                        nextTempPosition = (Convert.ToByte(currentTempPosition + 9));
                    }

                    MoveBalltoNextPosition(currentTempPosition, nextTempPosition);
                    if (soundLevelValue > 0)
                    {
                        wavPlayer.PlaySound();
                    }
                    await Task.Delay(delayMs);
                    
                    previousTempPosition = currentTempPosition;
                    currentTempPosition = nextTempPosition;
                }

                // count empty cells
                byte numberOfEmptyC = 81;
                foreach (byte item in cellsArray)
                {
                    if (item > 0)
                    {
                        numberOfEmptyC--;
                    }
                }

                // With three or more empty cells and no line from the move, three balls are added;
                // if they form no line either and exactly three cells were empty, the board is now
                // full and the game ends. With fewer than three empty cells and no line, the game
                // ends without adding balls. Lines found by either call are removed by
                // AnimateLineAsync, which FindBallsToBeDeleted starts.
                if (numberOfEmptyC >= 3)
                {
                    if (!FindBallsToBeDeleted(cellsArray))
                    {
                        await Task.Delay(50);
                        GetNewBalls();

                        if (!FindBallsToBeDeleted(cellsArray) && numberOfEmptyC == 3)
                        {
                            ShowYourNamePanel();
                        }
                    }

                }
                else
                {
                    if (!FindBallsToBeDeleted(cellsArray))
                    {
                        ShowYourNamePanel();
                    }
                }
            }

            // Clearing the path marks makes those balls tappable again in OnEllipseTapped.
            isBallMovingToSelectedCell = false;
            for (int i = 0; i < 81; i++)
            {
                pathArray[i] = false;
            }
        }

        /// <summary>
        /// Marks every run of five or more equal non-empty cells in rows, columns and both diagonal
        /// directions in ballsToBeDeleted, returns whether any were found, and starts
        /// AnimateLineAsync if so. In each line, the first run found ends that line's scan.
        /// </summary>
        private bool FindBallsToBeDeleted(byte[] cellsArray)
        {
            bool ballsDeletedFlag = false;          // indicate there are balls to animate and delete
            byte numberOfBalls;

            //Check rows
            for (int i = 0; i < 9; i++)
            {
                // Runs can start only in columns 0 to 4, since a later start leaves room for fewer
                // than five. For example, red in cells 19 to 24 of row 2 counts 6 from start 19
                // and marks 19 to 24.
                for (int j = 0 + i * 9; j < 5 + i * 9; j++)
                {
                    numberOfBalls = 1;

                    for (int k = j + 1; k < 9 + i * 9; k++)
                    {
                        if (cellsArray[j] == cellsArray[k] && cellsArray[j] > 0)
                        {
                            numberOfBalls++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (numberOfBalls >= 5)
                    {
                        for (int l = j; l < j + numberOfBalls; l++)
                        {
                            ballsToBeDeleted[l] = true;
                        }
                        ballsDeletedFlag = true;
                        break;
                    }
                }
            }

            //Check collumns
            for (int i = 0; i < 9; i++)
            {
                // Starts are in rows 0 to 4, stepping by 9; k stops before i + 73, so the count
                // can reach row 8.
                for (int j = 0 + i; j < 0 + i + 9 * 5; j = j + 9)
                {
                    numberOfBalls = 1;

                    for (int k = j + 9; k < 0 + i + 9 * 9 - 8; k = k + 9)
                    {
                        if (cellsArray[j] == cellsArray[k] && cellsArray[j] > 0)
                        {
                            numberOfBalls++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (numberOfBalls >= 5)
                    {
                        for (int l = j; l < j + 9 * numberOfBalls; l = l + 9)
                        {
                            ballsToBeDeleted[l] = true;
                        }
                        ballsDeletedFlag = true;
                        break;
                    }
                }
            }

            //Check left to right diagonal
            for (int i = 0; i < 5; i++)
            {
                // Down-right diagonals step by 10. This family starts at row i, column 0 (cell i *
                // 9) and has 9 - i cells, so only diagonals of at least five cells are scanned.
                for (int j = 0; j < 5 - i; j++)
                {
                    numberOfBalls = 1;

                    for (int k = 1 + j; k < 9 - i; k++)
                    {
                        if (cellsArray[i * 9 + j * 10] == cellsArray[i * 9 + k * 10] && cellsArray[i * 9 + j * 10] > 0)
                        {
                            numberOfBalls++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (numberOfBalls >= 5)
                    {
                        for (int l = j; l < j + numberOfBalls; l++)
                        {
                            ballsToBeDeleted[i * 9 + l * 10] = true;
                        }
                        ballsDeletedFlag = true;
                        break;
                    }
                }
            }

            //Check diagonal on right side from start of top line
            for (int i = 0; i < 5; i++)
            {
                // The same scan for diagonals starting at row 0, column i; for i = 0 this is the
                // main diagonal again, which re-marks the same cells.
                for (int j = 0; j < 5 - i; j++)
                {
                    numberOfBalls = 1;

                    for (int k = 1 + j; k < 9 - i; k++)
                    {
                        if (cellsArray[i + j * 10] == cellsArray[i + k * 10] && cellsArray[i + j * 10] > 0)
                        {
                            numberOfBalls++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (numberOfBalls >= 5)
                    {
                        for (int l = j; l < j + numberOfBalls; l++)
                        {
                            ballsToBeDeleted[i + l * 10] = true;
                        }
                        ballsDeletedFlag = true;
                        break;
                    }
                }
            }

            //Check right to left diagonal
            for (int i = 0; i < 5; i++)
            {
                // Down-left diagonals step by 8, starting at row i, column 8 (cell 8 + i * 9).
                for (int j = 0; j < 5 - i; j++)
                {
                    numberOfBalls = 1;

                    for (int k = 1 + j; k < 9 - i; k++)
                    {
                        if (cellsArray[8 + i * 9 + j * 8] == cellsArray[8 + i * 9 + k * 8] && cellsArray[8 + i * 9 + j * 8] > 0)
                        {
                            numberOfBalls++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (numberOfBalls >= 5)
                    {
                        for (int l = j; l < j + numberOfBalls; l++)
                        {
                            ballsToBeDeleted[8 + i * 9 + l * 8] = true;
                        }
                        ballsDeletedFlag = true;
                        break;
                    }
                }
            }

            //Check diagonal on left side from start of top line
            for (int i = 0; i < 5; i++)
            {
                // Down-left diagonals starting at row 0, column 8 - i.
                for (int j = 0; j < 5 - i; j++)
                {
                    numberOfBalls = 1;

                    for (int k = 1 + j; k < 9 - i; k++)
                    {
                        if (cellsArray[8 - i + j * 8] == cellsArray[8 - i + k * 8] && cellsArray[8 - i + j * 8] > 0)
                        {
                            numberOfBalls++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (numberOfBalls >= 5)
                    {
                        for (int l = j; l < j + numberOfBalls; l++)
                        {
                            ballsToBeDeleted[8 - i + l * 8] = true;
                        }
                        ballsDeletedFlag = true;
                        break;
                    }
                }
            }

            if (ballsDeletedFlag)
            {
                AnimateLineAsync();
            }

            return ballsDeletedFlag;
        }
        
        /// <summary>
        /// Shows the ball's color at the next cell before hiding it at the current one, so there is
        /// no moment without a visible ball. cellsArray changes only after the hide: 10 ms later on
        /// iOS and Android, and without waiting on Windows.
        /// </summary>
        private async void MoveBalltoNextPosition(byte currentPosition, byte nextPosition)
        {
            ellipseArray[cellsArray[currentPosition], nextPosition].IsVisible = true;
            ellipseArray[cellsArray[currentPosition], nextPosition].IsVisible = true;
            ellipseArray[cellsArray[currentPosition], nextPosition].IsVisible = true;
            
            await Task.Delay(Device.OnPlatform(10, 10, 0));
            ellipseArray[cellsArray[currentPosition], currentPosition].IsVisible = false;
            cellsArray[nextPosition] = cellsArray[currentPosition];
            cellsArray[currentPosition] = 0;
        }

        /// <summary>
        /// Bounces every marked ball and plays the removal sound; 500 ms later it removes the
        /// marked balls, adds the points and pops up the gain. isLineAnimating mutes the bounce
        /// sounds meanwhile.
        /// </summary>
        private async void AnimateLineAsync()
        {
            isLineAnimating = true;
            byte numberOfDeletedBalls;

            for (int i = 0; i < 81; i++)
            {
                // Balls already bouncing, such as the selected one, keep their existing loop
                // instead of getting a second.
                if (ballsToBeDeleted[i] && !animate[i])
                {
                    animate[i] = true;
                    AnimateBallSelection(i);
                }
            }

            wavPlayer.PlayDisappiarenceSound();
            await Task.Delay(500);

            numberOfDeletedBalls = 0;
            for (int i = 0; i < 81; i++)
            {
                if (ballsToBeDeleted[i])
                {
                    // Removing the selected ball also clears the selection flag, so a cell tap
                    // can't then move an empty cell.
                    if (selectedBall[1] == i)
                    {
                        selectedBall[0] = 0;
                    }
                    
                    animate[i] = false;
                    ellipseArray[cellsArray[i], i].IsVisible = false;
                    cellsArray[i] = 0;
                    numberOfDeletedBalls++;
                    ballsToBeDeleted[i] = false;
                }
            }

            // An earlier call that was still waiting has removed and counted these balls.
            if (numberOfDeletedBalls == 0)
            {
                return;
            }

            int oldScore = score;
            // Points depend on the number of balls removed: 5 → 10, 6 → 12, 7 → 18, 8 → 24, 9 →
            // 42, and 10 or more → 60 + 18 per ball beyond ten, so 11 balls give 78. Two crossing
            // lines of five share one ball and remove 9, for 42.
            if (numberOfDeletedBalls == 5)
            {
                score = score + 10;
            }
            else if (numberOfDeletedBalls == 6)
            {
                score = score + 12;
            }
            else if (numberOfDeletedBalls == 7)
            {
                score = score + 18;
            }
            else if (numberOfDeletedBalls == 8)
            {
                score = score + 24;
            }
            else if (numberOfDeletedBalls == 9)
            {
                score = score + 42;
            }
            else
            {
                score = score + 60 + 18 * (numberOfDeletedBalls - 10);
            }
            newScoreLabel.FontSize = fontSize / 2;
            newScoreLabel.Text = "+" + (score - oldScore).ToString();
            newScoreLabel.IsVisible = true;

            // The popup text grows from fontSize / 2 by fontSize / 30 in 23 steps of 25 ms, ending
            // near 1.27 * fontSize, and then stays for another 150 ms.
            for (byte i = 0; i < 23; i++)
            {
                newScoreLabel.FontSize = newScoreLabel.FontSize + fontSize / 30;
                await Task.Delay(25);
            }
            await Task.Delay(150);

            newScoreLabel.IsVisible = false;
            isLineAnimating = false;

            // The main score label updates only after the popup ends.
            scoreLabel.Text = score.ToString();
        }
    }
}
