/*
 * Checks the rules beneath the game apart from taps. GameActions.findPath runs on a bare 81-cell
 * array, and MainPage's private FindBallsToBeDeleted is invoked by reflection on a running game,
 * whose score is then read. The background image stream and WavPlayer's private sample buffers are
 * checked too. Sharing the Lines collection keeps these from running in parallel with the job
 * tests, which use the same static loop.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Lines.Tests
{
    /// <summary>
    /// The rules the Lines jobs rest on: the path search, the lines and their points, the sound.
    /// </summary>
    [Collection("Lines")]
    public class LinesRuleTests
    {
        static bool[] FindPath(int from, int to, params int[] blocked)
        {
            // The start cell holds 1 and blocked cells hold 2. findPath gets the start as a byte
            // and gives one flag per cell, with the target marked and the start not, as the
            // asserts show.
            var cells = new byte[81];
            cells[from] = 1;
            foreach (int i in blocked)
                cells[i] = 2;
            return new GameActions().findPath(cells, to, (byte)from);
        }

        [Fact]
        public void FindPathGoesAroundBlockedCellsAndGivesNothingForAnUnreachableCell()
        {
            // a wall down column 1 from row 0 to row 7: the way from 0 to 2 runs through row 8
            int[] wall = Enumerable.Range(0, 8).Select(row => row * 9 + 1).ToArray();
            // With column 1 walled down to row 7, every way from 0 to 2 passes cell 73 (row 8,
            // column 1).
            bool[] path = FindPath(0, 2, wall);
            Assert.True(path[2]);
            Assert.True(path[73]);
            Assert.False(path[0]);
            Assert.DoesNotContain(wall, cell => path[cell]);
            // every cell of the path has a path neighbour (or the start) on each side of its walk
            Assert.All(Enumerable.Range(0, 81).Where(i => path[i]), i =>
                Assert.Contains(new[] { i - 9, i + 9, i % 9 > 0 ? i - 1 : -1, i % 9 < 8 ? i + 1 : -1 },
                    n => n == 0 || (n >= 0 && n < 81 && path[n])));

            // Balls at 1 and 9 close in cell 0, so no cell is marked.
            Assert.DoesNotContain(true, FindPath(0, 40, 1, 9));

            // a long way round: a wall down column 4 from row 0 to row 7, from 0 to 8 through row 8
            bool[] around = FindPath(0, 8, Enumerable.Range(0, 8).Select(row => row * 9 + 4).ToArray());
            Assert.True(around[8]);
            // 8 moves down, 8 across under the wall and 8 up make 24, one marked cell each,
            // counting the target but not the start.
            Assert.Equal(24, around.Count(c => c));
        }

        static int ScoreFor(LinesGame game, params int[] cells)
        {
            // Every ball has colour 3, so the given cells themselves make the lines.
            var board = cells.ToDictionary(i => i, i => (byte)3);
            game.SetBoard(board);
            int before = game.Score;
            MethodInfo find = typeof(MainPage).GetMethod("FindBallsToBeDeleted", BindingFlags.NonPublic | BindingFlags.Instance);
            // The private method runs on the loop thread with the live cellsArray and must report
            // a line.
            bool found = game.On(() => (bool)find.Invoke(game.Page, new object[] { game.Field<byte[]>("cellsArray") }));
            Assert.True(found);
            // Waits until the balls are gone and isLineAnimating is clear, so the score has
            // settled.
            LinesGame.WaitFor(() => game.Balls == 0 && !game.Field<bool>("isLineAnimating"));
            return game.Score - before;
        }

        [Fact]
        public void LinesInAllFourDirectionsVanishAndScoreByTheTable()
        {
            using (var game = new LinesGame())
            {
                Assert.Equal(10, ScoreFor(game, 4, 13, 22, 31, 40));        // column
                Assert.Equal(10, ScoreFor(game, 10, 20, 30, 40, 50));       // diagonal down to the right
                Assert.Equal(10, ScoreFor(game, 16, 24, 32, 40, 48));       // diagonal down to the left
                // Five balls score 10, six 12, seven 18, eight 24 and nine 42; the row and column
                // below, which cross at cell 0, also remove nine and score 42.
                Assert.Equal(12, ScoreFor(game, 36, 37, 38, 39, 40, 41));   // row
                Assert.Equal(18, ScoreFor(game, 36, 37, 38, 39, 40, 41, 42));
                Assert.Equal(24, ScoreFor(game, 36, 37, 38, 39, 40, 41, 42, 43));
                Assert.Equal(42, ScoreFor(game, 36, 37, 38, 39, 40, 41, 42, 43, 44));
                // a row and a column through one ball: 9 balls
                Assert.Equal(42, ScoreFor(game, 0, 1, 2, 3, 4, 9, 18, 27, 36));
            }
        }

        [Fact]
        public void ALineFoundAgainWhileItVanishesScoresOnce()
        {
            using (var game = new LinesGame())
            {
                game.SetBoard(new[] { 0, 1, 2, 3, 4 }.ToDictionary(i => i, i => (byte)3));
                int before = game.Score;
                MethodInfo find = typeof(MainPage).GetMethod("FindBallsToBeDeleted", BindingFlags.NonPublic | BindingFlags.Instance);
                // The same line is found twice before it has vanished, yet it must add only 10
                // points.
                for (int i = 0; i < 2; i++)
                    Assert.True(game.On(() => (bool)find.Invoke(game.Page, new object[] { game.Field<byte[]>("cellsArray") })));
                LinesGame.WaitFor(() => game.Balls == 0 && !game.Field<bool>("isLineAnimating"));
                Assert.Equal(10, game.Score - before);
            }
        }

        [Fact]
        public void TheBackgroundImageCanBeReadAgain()
        {
            using (var game = new LinesGame())
            {
                var source = (Xamarin.Forms.StreamImageSource)game.On(() => game.Named<Xamarin.Forms.Image>("backgroundImage").Source);
                // Reading up to 2000 bytes must give all 1074 both times, so each call to Stream
                // starts from the beginning.
                for (int i = 0; i < 2; i++)
                    using (var stream = source.Stream(System.Threading.CancellationToken.None).Result)
                        Assert.Equal(54 + 4 * 255, new System.IO.BinaryReader(stream).ReadBytes(2000).Length);
            }
        }

        static byte[] Buffer(WavPlayer player, string name)
        {
            return (byte[])typeof(WavPlayer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
        }

        static int Peak(byte[] pcm)
        {
            // Largest absolute value among the 16-bit samples, read two bytes at a time.
            return Enumerable.Range(0, pcm.Length / 2).Max(i => Math.Abs((int)BitConverter.ToInt16(pcm, 2 * i)));
        }

        [Fact]
        public void WavPlayerLevelScalesTheToneAndZeroIsSilence()
        {
            var full = new WavPlayer(100, 200);
            var half = new WavPlayer(50, 200);
            var mute = new WavPlayer(0, 200);

            // 22050 × 5 / 1000 = 110 samples of two bytes each: 220 bytes.
            Assert.Equal(22050 * 5 / 1000 * 2, Buffer(full, "byteBuffer").Length);
            // Level 50 halves the peak of level 100, within 2 for rounding.
            Assert.InRange(Peak(Buffer(half, "byteBuffer")) * 2, Peak(Buffer(full, "byteBuffer")) - 2, Peak(Buffer(full, "byteBuffer")) + 2);
            // At level 50 the levelled disappiarenceBuffer peaks at about half of 32767.
            Assert.InRange(Peak(Buffer(half, "disappiarenceBufferWithLevel")) * 2, 32764, 32768);
            // At level 100 the levelled buffer peaks as high as the buffer without the level.
            Assert.Equal(Peak(Buffer(half, "disappiarenceBuffer")), Peak(Buffer(full, "disappiarenceBufferWithLevel")));
            // At level 0 the levelled buffers are all zeros, yet disappiarenceBuffer is still
            // longer than byteBuffer.
            Assert.True(Buffer(mute, "disappiarenceBuffer").Length > Buffer(mute, "byteBuffer").Length);
            Assert.All(Buffer(mute, "byteBuffer"), b => Assert.Equal(0, b));
            Assert.All(Buffer(mute, "disappiarenceBufferWithLevel"), b => Assert.Equal(0, b));
        }
    }
}
