/*
 * Checks each piece kind's move rule on a bare, never-shown panel. Put builds a piece from its
 * side and grid point, runs InitChess and adds it to the panel, so pieces added there are what
 * later moves can be blocked by or capture. Move turns grid points into the panel pixels that
 * IChess.Move expects. Each test then walks one piece through refused and accepted moves, and
 * every accepted move becomes the start of the next.
 */
using System.Windows.Forms;
using ChessItem;
using IChessItem;
using Xunit;

namespace ChineseChess.Tests
{
    /// <summary>
    /// Each kind's rule on a bare board. Move takes panel pixels, so point (x, y) is (50x, 50y).
    /// </summary>
    public class ChessItemTests
    {
        private readonly Panel board = new Panel();

        /// <summary>
        /// InitChess runs after side and grid are set, and a piece put at (8, 9) must sit at
        /// location (400, 450).
        /// </summary>
        private T Put<T>(Enums.ChessType side, int x, int y) where T : ChessBase, new()
        {
            T piece = new T { type = side, GridX = x, GridY = y };
            piece.InitChess();
            board.Controls.Add(piece);
            return piece;
        }

        /// <summary>
        /// Grid (3, 4) becomes pixels (150, 200).
        /// </summary>
        private static bool Move(IChess piece, int x, int y)
        {
            return piece.Move(x * 50, y * 50);
        }

        [Fact]
        public void Move_RefusesOffBoardOwnPointAndOwnSideAndChangesNothing()
        {
            Ju ju = Put<Ju>(Enums.ChessType.Red, 8, 9);
            Put<Bing>(Enums.ChessType.Red, 8, 5);
            // (450, 450) is column 9 and (400, 500) is row 10, both off the board. The refused
            // moves must leave the grid and location unchanged.
            Assert.False(ju.Move(450, 450));
            Assert.False(ju.Move(400, 500));
            Assert.False(Move(ju, 8, 9));
            Assert.False(Move(ju, 8, 5));
            Assert.Equal(9, ju.GridY);
            Assert.Equal(new System.Drawing.Point(400, 450), ju.Location);
        }

        [Fact]
        public void Ju_MovesAlongFreeLinesOnly()
        {
            // (0, 4) is refused because the Black piece at (0, 3) blocks it, and capturing that
            // piece opens row 3 all the way to column 8.
            Ju ju = Put<Ju>(Enums.ChessType.Red, 0, 0);
            Put<Bing>(Enums.ChessType.Black, 0, 3);
            Assert.False(Move(ju, 1, 1));
            Assert.False(Move(ju, 0, 4));
            Assert.True(Move(ju, 0, 3));
            Assert.True(Move(ju, 8, 3));
        }

        [Fact]
        public void Ma_MovesTwoByOneUnlessItsLegIsTaken()
        {
            // From (4, 4), (5, 6) and (6, 3) are refused because the points (4, 5) and (5, 4) next
            // to the start are taken. (6, 6) is not a two-by-one step.
            Ma ma = Put<Ma>(Enums.ChessType.Red, 4, 4);
            Put<Bing>(Enums.ChessType.Black, 4, 5);
            Put<Bing>(Enums.ChessType.Red, 5, 4);
            Assert.False(Move(ma, 5, 6));
            Assert.False(Move(ma, 6, 3));
            Assert.False(Move(ma, 6, 6));
            Assert.True(Move(ma, 2, 3));
            Assert.True(Move(ma, 3, 1));
        }

        [Fact]
        public void Pao_MovesToEmptyPointsFreelyAndCapturesOverOneScreen()
        {
            // (1, 5) is empty but lies past the piece at (1, 4), and (0, 2) has no piece in
            // between. (1, 9) lies behind two pieces, while (1, 6) lies behind exactly one.
            Pao pao = Put<Pao>(Enums.ChessType.Red, 1, 2);
            Put<Bing>(Enums.ChessType.Red, 1, 4);
            Put<Bing>(Enums.ChessType.Black, 1, 6);
            Put<Ma>(Enums.ChessType.Black, 1, 9);
            Put<Ju>(Enums.ChessType.Black, 0, 2);
            Assert.False(Move(pao, 1, 5));
            Assert.False(Move(pao, 0, 2));
            Assert.False(Move(pao, 1, 9));
            Assert.True(Move(pao, 1, 6));
            Assert.True(Move(pao, 1, 7));
        }

        [Fact]
        public void Xiang_MovesTwoDiagonallyOnItsOwnSideWithFreeEye()
        {
            // (4, 6) crosses past row 4 and (3, 3) blocks (4, 2). The Black piece must stay on
            // rows 5 to 9.
            Xiang xiang = Put<Xiang>(Enums.ChessType.Red, 2, 4);
            Put<Bing>(Enums.ChessType.Black, 3, 3);
            Assert.False(Move(xiang, 4, 6));
            Assert.False(Move(xiang, 4, 2));
            Assert.False(Move(xiang, 2, 2));
            Assert.True(Move(xiang, 0, 2));
            Xiang black = Put<Xiang>(Enums.ChessType.Black, 2, 5);
            Assert.False(Move(black, 4, 3));
            Assert.True(Move(black, 4, 7));
        }

        [Fact]
        public void ShiAndShuai_StayInTheirPalace()
        {
            // Only one-point diagonal steps inside columns 3 to 5 are allowed, in rows 0 to 2 for
            // Red and rows 7 to 9 for Black. Shuai is limited to one-point straight steps.
            Shi shi = Put<Shi>(Enums.ChessType.Red, 4, 1);
            Assert.False(Move(shi, 4, 2));
            Assert.True(Move(shi, 5, 2));
            Assert.False(Move(shi, 6, 3));

            Shuai shuai = Put<Shuai>(Enums.ChessType.Red, 3, 2);
            Assert.False(Move(shuai, 4, 1));
            Assert.False(Move(shuai, 3, 3));
            Assert.False(Move(shuai, 2, 2));
            Assert.True(Move(shuai, 3, 1));
            Shuai blackShuai = Put<Shuai>(Enums.ChessType.Black, 4, 7);
            Assert.False(Move(blackShuai, 4, 6));
            Assert.True(Move(blackShuai, 4, 8));
        }

        [Fact]
        public void Bing_MovesForwardAndSidewaysOnlyAcrossTheRiver()
        {
            // Sideways steps are refused until the piece passes row 4, and backward steps are
            // always refused. Black's forward direction is toward row 0.
            Bing red = Put<Bing>(Enums.ChessType.Red, 0, 4);
            Assert.False(Move(red, 1, 4));
            Assert.False(Move(red, 0, 3));
            Assert.True(Move(red, 0, 5));
            Assert.False(Move(red, 0, 4));
            Assert.True(Move(red, 1, 5));
            Bing black = Put<Bing>(Enums.ChessType.Black, 8, 5);
            Assert.False(Move(black, 8, 6));
            Assert.True(Move(black, 8, 4));
        }
    }
}
