/*
 * Defines the two sides, a helper that flips a side to its opponent, and the contract each piece
 * exposes for grid position, moving, a checked flag and removal.
 */
namespace IChessItem
{
    public class Enums
    {
        /// <summary>
        /// Any value other than Black, including an out-of-range cast, yields Black.
        /// </summary>
        public static Enums.ChessType GetOtherType(Enums.ChessType ct)
        {
            if (ct == Enums.ChessType.Black)
            {
                return Enums.ChessType.Red;
            }
            return Enums.ChessType.Black;
        }
        public enum ChessType
        {
            Black,
            Red,
        }
    }
    public interface IChess
    {
        int GridX { get; set; }
        int GridY { get; set; }
        bool Move(int ToX, int ToY);
        Enums.ChessType type { get; set; }
        bool IsChecked { get; set; }
        void InitChess();
        void Remove();
    }
}
