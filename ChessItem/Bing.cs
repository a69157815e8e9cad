using System;
using IChessItem;

namespace ChessItem
{
    /// <summary>
    /// One point forward, down for Red and up for Black. Once across the river also one point
    /// sideways. Never back.
    /// </summary>
    public class Bing : ChessBase
    {
        protected override bool CanMove(int x, int y, bool capture)
        {
            int forward = type == Enums.ChessType.Red ? 1 : -1;
            if (x == GridX)
            {
                return y - GridY == forward;
            }
            return y == GridY && Math.Abs(x - GridX) == 1 && !OnOwnSide(GridY);
        }
    }
}
