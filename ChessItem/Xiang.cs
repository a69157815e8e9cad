using System;

namespace ChessItem
{
    /// <summary>
    /// Exactly two points diagonally on its own side of the river, when the point between is empty.
    /// </summary>
    public class Xiang : ChessBase
    {
        protected override bool CanMove(int x, int y, bool capture)
        {
            return Math.Abs(x - GridX) == 2 && Math.Abs(y - GridY) == 2 && OnOwnSide(y)
                && ChessAt((x + GridX) / 2, (y + GridY) / 2) == null;
        }
    }
}
