/*
 * Tests Chess on the start position and on hand-built boards: move generation, DoMove, Rate, each
 * search method, and the contents of the AB windows. It also runs the built program under mono to
 * check its console output. Helpers clear the 64 playing squares, map file and rank to indices,
 * and collect move targets or listed ratings.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ChessEngine.Tests
{
    public class ChessTests
    {
        /// <summary>
        /// Square index as Chess lays out the board: file 0 is the H file, rank 0 is white's back rank.
        /// </summary>
        static int Square(int file, int rank)
        {
            // Each rank step adds 12, so rows are 12 cells wide, and 26 equals 2·12+2. For
            // example, Square(3, 1) = 26+3+12 = 41, which is E2, since files count H, G, F, E from
            // 0.
            return 26 + file + 12 * rank;
        }

        /// <summary>
        /// Only the cells that Square reaches are cleared; any other cells of field keep the values
        /// Chess gave them.
        /// </summary>
        static Chess EmptyBoard()
        {
            Chess chess = new Chess();
            for (int rank = 0; rank != 8; rank++)
                for (int file = 0; file != 8; file++)
                    chess.field[Square(file, rank)] = (int)Figure.Empty;
            return chess;
        }

        /// <summary>
        /// Targets are sorted by index, so the expected arrays must also be written in ascending
        /// square order. For example, 27, 28, 29, 30, 38, 50 for the rook.
        /// </summary>
        static int[] Targets(Chess chess, int color, int from)
        {
            return chess.GetMoves(color).Where(m => m.From == from).Select(m => m.To).OrderBy(to => to).ToArray();
        }

        static float[] Ratings(Chess chess)
        {
            // The rating is read from the third column of each row, in display order, and parsed
            // with the current culture.
            return chess.bestmoves.listView1.Items.Cast<ListViewItem>().Select(item => float.Parse(item.SubItems[2].Text)).ToArray();
        }

        static string[] Run(string arguments)
        {
            // The path is quoted so that a location containing spaces stays a single argument to
            // mono.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Chess).Assembly.Location + "\" " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                // The output is read to the end before WaitForExit, so the child cannot stall on a
                // full output pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Dropping empty entries keeps the final newline from adding a blank line to the
                // count.
                return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        [Fact]
        public void GetMovesGivesTwentyMovesEachOnTheStartPosition()
        {
            Chess chess = new Chess();
            // Twenty moves is sixteen pawn moves plus four knight jumps for each side.
            Assert.Equal(20, chess.GetMoves(1).Length);
            Assert.Equal(20, chess.GetMoves(-1).Length);
        }

        [Fact]
        public void GetMovesFollowsThePieceRules()
        {
            Chess chess = EmptyBoard();
            // A rook on H1 stops below its own pawn on H4 and takes the black knight on D1, no further.
            chess.field[Square(0, 0)] = (int)Figure.W_Rook;
            chess.field[Square(0, 3)] = (int)Figure.W_Pawn;
            chess.field[Square(4, 0)] = (int)Figure.B_NKnight;
            Assert.Equal(new[] { Square(1, 0), Square(2, 0), Square(3, 0), Square(4, 0), Square(0, 1), Square(0, 2) }, Targets(chess, 1, Square(0, 0)));

            // A knight in the corner has two jumps that stay on the board.
            chess.field[Square(7, 7)] = (int)Figure.B_NKnight;
            Assert.Equal(new[] { Square(6, 5), Square(5, 6) }, Targets(chess, -1, Square(7, 7)));

            // The pawn on E2 steps once, as E4 is taken, and takes the black bishop on D3 but not its own piece on F3.
            chess.field[Square(3, 1)] = (int)Figure.W_Pawn;
            chess.field[Square(3, 3)] = (int)Figure.B_Pawn;
            chess.field[Square(4, 2)] = (int)Figure.B_Bishop;
            chess.field[Square(2, 2)] = (int)Figure.W_NKnight;
            Assert.Equal(new[] { Square(3, 2), Square(4, 2) }, Targets(chess, 1, Square(3, 1)));

            // A pawn does not take the piece straight in front of it.
            chess.field[Square(6, 1)] = (int)Figure.W_Pawn;
            chess.field[Square(6, 2)] = (int)Figure.B_Pawn;
            Assert.Empty(Targets(chess, 1, Square(6, 1)));
        }

        [Fact]
        public void DoMoveMovesThePieceAndOverwritesTheTarget()
        {
            Chess chess = new Chess();
            // E2 straight to E7 is not a legal move; the test expects DoMove to copy the pawn onto
            // black's pawn there regardless.
            chess.DoMove(new Move(Square(3, 1), Square(3, 6)));
            Assert.Equal((int)Figure.W_Pawn, chess.field[Square(3, 6)]);
            Assert.Equal((int)Figure.Empty, chess.field[Square(3, 1)]);
        }

        [Fact]
        public void RateCountsMaterialAndMobility()
        {
            Chess chess = new Chess();
            // The start position is symmetric, so material and mobility cancel to 0.
            Assert.Equal(0, chess.Rate());

            Move move = new Move(Square(3, 1), Square(3, 3));
            // Rating a move must leave the board untouched and must match the rating after the
            // move is actually played.
            int rating = chess.Rate(move);
            Assert.Equal(new Chess().field, chess.field);
            chess.DoMove(move);
            Assert.Equal(chess.Rate(), rating);

            // Without its queen black loses 90 and its king gains the step to D8.
            chess = new Chess();
            chess.field[Square(4, 7)] = (int)Figure.Empty;
            // Positive ratings favour white: black's missing queen adds 90, and the extra king
            // step costs 1.
            Assert.Equal(90 - 1, chess.Rate());
        }

        [Fact]
        public void ABReturnsTheBestRootMoveAndShowsTheSearch()
        {
            Chess chess = new Chess();
            Move move = chess.AB(1, 4);
            // The search has to undo every trial move it makes.
            Assert.Equal(new Chess().field, chess.field);
            // For white, the returned move carries the highest rating among the root moves kept in
            // mov.
            Assert.Equal(chess.mov.Max(m => m.Rating), move.Rating);
            // The tree gets one top-level node per root move.
            Assert.Equal(20, chess.e.treeView1.Nodes.Count);
            float[] ratings = Ratings(chess);
            Assert.Equal(20, ratings.Length);
            // White's list runs from highest to lowest rating, so the chosen move is the first
            // row.
            Assert.Equal(ratings.OrderByDescending(r => r), ratings);
            Assert.Equal(move.ToMove(), chess.bestmoves.listView1.Items[0].SubItems[1].Text);
        }

        [Fact]
        public void ABForBlackReturnsAndListsTheLowestRatedRootMoveFirst()
        {
            Chess chess = new Chess();
            chess.DoMove(new Move(Square(3, 1), Square(3, 3)));
            Move move = chess.AB(-1, 4);
            Assert.Equal(chess.mov.Min(m => m.Rating), move.Rating);
            float[] ratings = Ratings(chess);
            // For black, the order is reversed: lowest rating first, matching the minimizing
            // choice.
            Assert.Equal(ratings.OrderBy(r => r), ratings);
            Assert.Equal(move.ToMove(), chess.bestmoves.listView1.Items[0].SubItems[1].Text);
        }

        [Fact]
        public void TheOtherSearchesReturnAMoveOfTheSideAsked()
        {
            Chess chess = new Chess();
            Move[] black = chess.GetMoves(-1);
            Move[] moves = { chess.BestMove(-1), chess.BestMove(-1, 0, 2), chess.BestMove2(-1, 0), chess.DoMove4(-1, 4) };
            chess.BestMove3(-1, 0, 3, -10000);
            // Every candidate, including each entry of best and the bestM field, must be one of
            // black's own start moves.
            Assert.All(moves.Concat(chess.best).Concat(new[] { chess.bestM }), move => Assert.Contains(black, m => m.IsEqual(move)));
            Assert.Equal(new Chess().field, chess.field);

            Move played = chess.DoBestMove(-1);
            Assert.Contains(black, m => m.IsEqual(played));
            // DoBestMove plays its choice, so the piece's starting square is left empty.
            Assert.Equal((int)Figure.Empty, chess.field[played.From]);
        }

        [Fact]
        public void TheSearchesChooseTheBestMoveForTheSideAsked()
        {
            // Three plies from the start: BestMove(1, 0, 2) is plain minimax, and the others must agree.
            Chess chess = new Chess();
            Move minimax = chess.BestMove(1, 0, 2);
            chess.BestMove3(1, 0, 3, -10000);
            Assert.True(minimax.IsEqual(chess.bestM));
            Assert.Equal(minimax.Rating, chess.bestM.Rating);
            // The four-argument AlphaBeta with a wide -1000..1000 window must give the same value
            // as three-ply minimax.
            Assert.Equal(minimax.Rating, chess.AlphaBeta(1, 3, -1000, 1000));
            // AB sets the start side, which the five-argument AlphaBeta maximizes for.
            chess.AB(1, 4);
            Assert.Equal(minimax.Rating, chess.AlphaBeta(1, 0, 3, -1000, 1000));
            chess.AB(-1, 4);
            // For black, the value comes back negated, because the search maximizes for the start
            // side that AB(-1) set.
            Assert.Equal(-chess.BestMove(-1, 0, 2).Rating, chess.AlphaBeta(-1, 0, 3, -1000, 1000));

            // BestMove2 has the rook on E1 take the black queen on E7 rather than give itself up; the pawn
            // on H6 leaves black a move.
            chess = EmptyBoard();
            chess.field[Square(0, 0)] = (int)Figure.W_King;
            chess.field[Square(3, 0)] = (int)Figure.W_Rook;
            chess.field[Square(7, 7)] = (int)Figure.B_King;
            chess.field[Square(3, 6)] = (int)Figure.B_Queen;
            chess.field[Square(0, 5)] = (int)Figure.B_Pawn;
            Move move = chess.BestMove2(1, 0);
            Assert.True(move.IsEqual(new Move(Square(3, 0), Square(3, 6))));
        }

        [Fact]
        public void ToMoveNamesSquaresAsAPlayerDoes()
        {
            Assert.Equal("E2 - E4", new Move(Square(3, 1), Square(3, 3)).ToMove());
        }

        [Fact]
        public void TheProgramPlaysTheSearchItIsGivenAndNamesTheSearchesOtherwise()
        {
            // The second character of the second token is checked as a rank digit: 1 or 2 for
            // white's first move, 7 or 8 for black's reply.
            string[] lines = Run("DoBestMove 2");
            Assert.Equal(2, lines.Length);
            Assert.InRange(lines[0].Split(' ')[1][1], '1', '2');
            Assert.InRange(lines[1].Split(' ')[1][1], '7', '8');
            // "Chess" is not in the search list, so the first line of output is the usage text.
            Assert.StartsWith("Usage: ChessEngine.exe [AB|BestMove|DoBestMove|BestMove2|BestMove3|DoMove4]", Run("Chess")[0]);
        }
    }
}
