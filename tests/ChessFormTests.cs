/*
 * Tests the form that Main builds, driving it through its private controls and protected event
 * handlers found by reflection. Each test gets a new, shown form. Field reads a control by its
 * field name, Raise invokes a protected On… handler with synthetic event args, and Piece finds a
 * piece on the board panel by grid point. The tests then check the labels, timers, list and pieces
 * after each step. Parallel runs are disabled because every test opens a real window.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ChessItem;
using ChineseChess;
using IChessItem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChineseChess.Tests
{
    /// <summary>
    /// Drives the form as Main builds it, through its controls and private handlers.
    /// </summary>
    public class ChessFormTests : IDisposable
    {
        private readonly ChessForm form = new ChessForm();

        /// <summary>
        /// xUnit builds a new instance per test, so each test shows its own form.
        /// Button.PerformClick does nothing unless the button is visible and enabled, so StartGame
        /// relies on this Show.
        /// </summary>
        public ChessFormTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Reads a private instance field by name. A misspelt name makes GetField return null and
        /// the call throws, and a wrong T throws on the cast.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(ChessForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Calls a protected handler such as OnMouseDown or OnTick on the target's runtime type,
        /// firing the event without real input. Exceptions from the handler arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static void Raise(object target, string method, EventArgs e)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
        }

        /// <summary>
        /// A single left click at pixel (x, y) in the receiver's client coordinates, with no wheel
        /// delta.
        /// </summary>
        private static MouseEventArgs At(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        private Panel Board { get { return Field<Panel>("panel1"); } }

        /// <summary>
        /// Single throws if no piece or more than one piece sits on the point, so every lookup also
        /// checks that grid points are unique.
        /// </summary>
        private ChessBase Piece(int x, int y)
        {
            return Board.Controls.OfType<ChessBase>().Single(c => c.GridX == x && c.GridY == y);
        }

        /// <summary>
        /// (25, 25) is in the piece's own client coordinates, so the click lands inside the piece
        /// wherever it stands.
        /// </summary>
        private void Click(ChessBase piece)
        {
            Raise(piece, "OnMouseClick", At(25, 25));
        }

        private void StartGame()
        {
            Field<Button>("btnStart").PerformClick();
        }

        [Fact]
        public void Start_ShowsEmptyBoardLabelsClocksAndTrayIcon()
        {
            Assert.Equal("默认红方先走!", Field<Label>("label1").Text);
            Assert.Equal("0.00", Field<Label>("label2").Text);
            Assert.Equal("0.00", Field<Label>("label3").Text);
            Assert.Empty(Field<ListBox>("listBox1").Items);
            Assert.Empty(Board.Controls);
            Assert.Equal("开始游戏", Field<Button>("btnStart").Text);
            Assert.NotNull(Field<NotifyIcon>("notifyIcon1").Icon);
        }

        [Fact]
        public void StartButton_PlacesThirtyTwoPiecesAndStartsRedClock()
        {
            StartGame();
            // Row index is y and character index is x. A space or a short or empty string leaves
            // that point empty, and rows 0 to 4 must hold Red pieces.
            string[] rows = { "車馬象仕帅仕象馬車", "", " 炮     炮", "卒 卒 卒 卒 卒", "", "", "兵 兵 兵 兵 兵", " 炮     炮", "", "车马相士将士相马车" };
            Assert.Equal(32, Board.Controls.Count);
            for (int y = 0; y <= 9; y++)
            {
                for (int x = 0; x < rows[y].Length; x++)
                {
                    if (rows[y][x] == ' ')
                    {
                        continue;
                    }
                    ChessBase piece = Piece(x, y);
                    Enums.ChessType side = y <= 4 ? Enums.ChessType.Red : Enums.ChessType.Black;
                    Assert.Equal(rows[y][x].ToString(), piece.Text);
                    Assert.Equal(side, piece.type);
                    Assert.Equal(side == Enums.ChessType.Red ? System.Drawing.Color.Red : System.Drawing.Color.Black, piece.ForeColor);
                    // A piece's centre must sit at (25 + 50x, 25 + 50y), so the cannon at (1, 2)
                    // is centred at (75, 125).
                    Assert.Equal(new System.Drawing.Point(25 + 50 * x, 25 + 50 * y), piece.Location + new System.Drawing.Size(piece.Width / 2, piece.Height / 2));
                }
            }
            Assert.True(Field<Timer>("timer1").Enabled);
            Assert.False(Field<Button>("btnStart").Enabled);
        }

        [Fact]
        public void Selection_RedFirstThenSidesAlternate()
        {
            StartGame();
            // Red moves first, so the click on the Black pawn is ignored and selecting a second
            // Red piece moves the selection off the first. A selected piece shows a back colour
            // unlike the board's.
            ChessBase blackPawn = Piece(0, 6), redPawn = Piece(0, 3), redCannon = Piece(1, 2);
            Click(blackPawn);
            Assert.False(blackPawn.IsChecked);
            Click(redPawn);
            Assert.True(redPawn.IsChecked);
            Assert.NotEqual(Board.BackColor, redPawn.BackColor);
            Click(redCannon);
            Assert.False(redPawn.IsChecked);
            Assert.Equal(Board.BackColor, redPawn.BackColor);
            Assert.True(redCannon.IsChecked);

            // (75, 225) maps to grid (1, 4), so the selected cannon moves there and passes the
            // turn. After that the Red pawn can't be selected and the Black one can.
            Raise(Board, "OnMouseDown", At(75, 225));
            Click(redPawn);
            Assert.False(redPawn.IsChecked);
            Click(blackPawn);
            Assert.True(blackPawn.IsChecked);
        }

        [Fact]
        public void MoveToEmptyPoint_RefusesIllegalThenMovesAndPassesTurn()
        {
            StartGame();
            ChessBase cannon = Piece(1, 2);
            Click(cannon);
            // (125, 225) is grid (2, 4), a diagonal step for the cannon, so it must stay put and
            // stay selected, and the label must not change.
            Raise(Board, "OnMouseDown", At(125, 225));
            Assert.Equal(1, cannon.GridX);
            Assert.Equal(2, cannon.GridY);
            Assert.True(cannon.IsChecked);
            Assert.Equal("默认红方先走!", Field<Label>("label1").Text);

            // Pixels map to grid points by truncation: 52/50 gives 1 and 246/50 gives 4, not 5.
            // The piece then snaps to location (50, 200).
            Raise(Board, "OnMouseDown", At(52, 246));
            Assert.Equal(4, cannon.GridY);
            Assert.Equal(new System.Drawing.Point(50, 200), cannon.Location);
            Assert.False(cannon.IsChecked);
            Assert.False(Field<Timer>("timer1").Enabled);
            Assert.True(Field<Timer>("timer2").Enabled);
            Assert.Equal("现在该黑方走棋", Field<Label>("label1").Text);
        }

        [Fact]
        public void Capture_RemovesTargetAndLogsRedMovesOnly()
        {
            StartGame();
            ChessBase redChariot = Piece(0, 0), redCannon = Piece(1, 2), blackHorse = Piece(1, 9), blackChariot = Piece(0, 9);
            // Pawns on column 0 block the chariot's path to (0, 9), so nothing is captured.
            Click(redChariot);
            Click(blackChariot);
            Assert.Equal(32, Board.Controls.Count);
            Assert.Equal(0, redChariot.GridY);

            // The Black cannon at (1, 7) is the only piece between (1, 2) and (1, 9), so the
            // capture of the horse is allowed.
            Click(redCannon);
            Click(blackHorse);
            Assert.Null(blackHorse.Parent);
            Assert.Equal(9, redCannon.GridY);
            Assert.Single(Field<ListBox>("listBox1").Items);
            Assert.True(Field<Timer>("timer2").Enabled);

            // Black takes the cannon from the side. The list still holds one entry because only
            // Red's move is logged.
            Click(blackChariot);
            Click(redCannon);
            Assert.Null(redCannon.Parent);
            Assert.Equal(30, Board.Controls.Count);
            Assert.Single(Field<ListBox>("listBox1").Items);
            Assert.True(Field<Timer>("timer1").Enabled);
            Assert.False(Field<Timer>("timer2").Enabled);
            Assert.Equal("现在该红方走棋", Field<Label>("label1").Text);
        }

        [Fact]
        public void ClockTicks_AddOneHundredthToTheirLabels()
        {
            // Ticks are raised without starting the timers. Each tick adds 0.01: timer1 drives
            // label2 and timer2 drives label3.
            Raise(Field<Timer>("timer1"), "OnTick", EventArgs.Empty);
            Raise(Field<Timer>("timer2"), "OnTick", EventArgs.Empty);
            Raise(Field<Timer>("timer2"), "OnTick", EventArgs.Empty);
            Assert.Equal("0.01", Field<Label>("label2").Text);
            Assert.Equal("0.02", Field<Label>("label3").Text);
        }

        [Fact]
        public void ExitMenu_StopsClockAndDisposesForm()
        {
            StartGame();
            // Item 0 of the tray menu must stop the Red clock, dispose the form and clear the tray
            // icon.
            Field<ContextMenuStrip>("contextMenuStrip1").Items[0].PerformClick();
            Assert.False(Field<Timer>("timer1").Enabled);
            Assert.True(form.IsDisposed);
            Assert.Null(Field<NotifyIcon>("notifyIcon1").Icon);
        }

        [Fact]
        public void GetOtherType_GivesTheOtherSide()
        {
            Assert.Equal(Enums.ChessType.Black, Enums.GetOtherType(Enums.ChessType.Red));
            Assert.Equal(Enums.ChessType.Red, Enums.GetOtherType(Enums.ChessType.Black));
        }
    }
}
