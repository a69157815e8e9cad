using System;

namespace ChessItem
{
    /// <summary>
    /// Two points one way and one the other. The point next to it in the long direction must be
    /// empty.
    /// </summary>
    public class Ma : ChessBase
    {
        protected override bool CanMove(int x, int y, bool capture)
        {
            int dx = x - GridX;
            int dy = y - GridY;
            if (Math.Abs(dx) == 2 && Math.Abs(dy) == 1)
            {
                return ChessAt(GridX + dx / 2, GridY) == null;
            }
            if (Math.Abs(dx) == 1 && Math.Abs(dy) == 2)
            {
                return ChessAt(GridX, GridY + dy / 2) == null;
            }
            return false;
        }
    }
}
