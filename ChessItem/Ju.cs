namespace ChessItem
{
    /// <summary>
    /// Any distance along its row or column, with no piece between.
    /// </summary>
    public class Ju : ChessBase
    {
        protected override bool CanMove(int x, int y, bool capture)
        {
            return (x == GridX || y == GridY) && CountBetween(x, y) == 0;
        }
    }
}
