using System;

namespace ChessItem
{
    /// <summary>
    /// One point diagonally, inside its palace.
    /// </summary>
    public class Shi : ChessBase
    {
        protected override bool CanMove(int x, int y, bool capture)
        {
            return Math.Abs(x - GridX) == 1 && Math.Abs(y - GridY) == 1 && InPalace(x, y);
        }
    }
}
