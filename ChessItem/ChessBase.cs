using System;
using System.Drawing;
using System.Windows.Forms;
using IChessItem;

namespace ChessItem
{
    /// <summary>
    /// What every piece shares: its place on the board, its look and the checks of a move that do
    /// not depend on its kind. Each kind adds only its rule in CanMove.
    /// </summary>
    public abstract class ChessBase : Label, IChess
    {
        /// <summary>
        /// Pixel distance between adjacent grid lines, the same as the form's.
        /// </summary>
        private const Int32 _step = 50;
        private bool _isChecked;
        public int GridX { get; set; }
        public int GridY { get; set; }
        public Enums.ChessType type { get; set; }

        /// <summary>
        /// A checked piece is filled gold. Unchecked it takes the board's colour again.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                this.BackColor = value ? Color.Gold : Color.Empty;
            }
        }

        /// <summary>
        /// The piece fills the whole 50-pixel cell around its point, so a click anywhere in that
        /// cell reaches the piece and not the board.
        /// </summary>
        public void InitChess()
        {
            this.Size = new Size(_step, _step);
            this.Font = new Font("隶书", 24F, FontStyle.Bold);
            this.ForeColor = type == Enums.ChessType.Red ? Color.Red : Color.Black;
            this.TextAlign = ContentAlignment.MiddleCenter;
            PutOnGrid();
        }

        public void Remove()
        {
            this.Parent.Controls.Remove(this);
        }

        /// <summary>
        /// ToX and ToY are panel pixels. Dividing by _step gives the point whose cell holds them,
        /// both for a raw click and for the form's GridX*_step.
        /// </summary>
        public new bool Move(int ToX, int ToY)
        {
            int x = ToX / _step;
            int y = ToY / _step;
            if (x < 0 || x > 8 || y < 0 || y > 9 || (x == GridX && y == GridY))
            {
                return false;
            }
            IChess target = ChessAt(x, y);
            if ((target != null && target.type == type) || !CanMove(x, y, target != null))
            {
                return false;
            }
            GridX = x;
            GridY = y;
            PutOnGrid();
            return true;
        }

        /// <summary>
        /// The kind's own rule for a move to point (x, y). capture tells whether an opposing piece
        /// stands there.
        /// </summary>
        protected abstract bool CanMove(int x, int y, bool capture);

        /// <summary>
        /// The other piece on the same board at point (x, y), or null.
        /// </summary>
        protected IChess ChessAt(int x, int y)
        {
            foreach (Control c in this.Parent.Controls)
            {
                IChess chess = c as IChess;
                if (chess != null && chess != this && chess.GridX == x && chess.GridY == y)
                {
                    return chess;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts the pieces strictly between this piece and (x, y), which must share its row or
        /// column.
        /// </summary>
        protected int CountBetween(int x, int y)
        {
            int dx = Math.Sign(x - GridX);
            int dy = Math.Sign(y - GridY);
            int count = 0;
            for (int i = GridX + dx, j = GridY + dy; i != x || j != y; i += dx, j += dy)
            {
                if (ChessAt(i, j) != null)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Red's half is rows 0 to 4, Black's rows 5 to 9.
        /// </summary>
        protected bool OnOwnSide(int y)
        {
            return type == Enums.ChessType.Red ? y <= 4 : y >= 5;
        }

        /// <summary>
        /// Columns 3 to 5 of rows 0 to 2 for Red and of rows 7 to 9 for Black.
        /// </summary>
        protected bool InPalace(int x, int y)
        {
            return x >= 3 && x <= 5 && (type == Enums.ChessType.Red ? y <= 2 : y >= 7);
        }

        private void PutOnGrid()
        {
            this.Location = new Point(25 + _step * GridX - Width / 2, 25 + _step * GridY - Height / 2);
        }
    }
}
