/*
 * Piece codes for the board array: white 0–5, black the same plus 8, 6 border, 7 empty.
 */
namespace ChessEngine
{
    public enum Figure : int
    {
        W_King = 0,
        W_Queen = 1,
        W_Rook = 2,
        W_Bishop = 3,
        W_NKnight = 4,
        W_Pawn = 5,
        B_King = 8,
        B_Queen = 9,
        B_Rook = 10,
        B_Bishop = 11,
        B_NKnight = 12,
        B_Pawn = 13,

        OutOfField = 6,
        Empty = 7
    }
}
