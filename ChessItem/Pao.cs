namespace ChessItem
{
    /// <summary>
    /// Moves like Ju, but captures only by jumping exactly one piece of either side.
    /// </summary>
    public class Pao : ChessBase
    {
        protected override bool CanMove(int x, int y, bool capture)
        {
            return (x == GridX || y == GridY) && CountBetween(x, y) == (capture ? 1 : 0);
        }
    }
}
