using System;

namespace ChessItem
{
    /// <summary>
    /// One point along a row or column, inside its palace.
    /// </summary>
    public class Shuai : ChessBase
    {
        protected override bool CanMove(int x, int y, bool capture)
        {
            return Math.Abs(x - GridX) + Math.Abs(y - GridY) == 1 && InPalace(x, y);
        }
    }
}
