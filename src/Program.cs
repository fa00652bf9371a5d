/*
 * Reads a search name and a ply count from the arguments, checks the name against a fixed list,
 * then plays that many half-moves on one Chess board. The side to move alternates from white (1)
 * to black (-1). Each chosen move is played on the board and printed. After an AB run, the move
 * list and the search tree windows are opened.
 */
using System;
using System.Windows.Forms;

namespace ChessEngine
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application: ChessEngine.exe [search] [plies] lets the
        /// engine play plies half-moves against itself, white first, choosing with search.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string[] searches = { "AB", "BestMove", "DoBestMove", "BestMove2", "BestMove3", "DoMove4" };
            string search = args.Length > 0 ? args[0] : "AB";
            // Defaults to a single ply. A non-numeric second argument makes int.Parse throw before
            // any board exists.
            int plies = args.Length > 1 ? int.Parse(args[1]) : 1;
            // An unknown name prints the usage line and ends the program without playing anything.
            if (Array.IndexOf(searches, search) < 0)
            {
                Console.WriteLine("Usage: ChessEngine.exe [" + string.Join("|", searches) + "] [plies]");
                return;
            }

            Chess chess = new Chess();
            // Color flips sign every ply, so for 3 plies the colors are 1, -1, 1.
            for (int ply = 0, color = 1; ply != plies; ply++, color = -color)
            {
                Move move = null;
                switch (search)
                {
                    case "AB":
                        move = chess.AB(color, 4);
                        break;
                    case "BestMove":
                        move = chess.BestMove(color);
                        break;
                    case "DoBestMove":
                        move = chess.DoBestMove(color);
                        break;
                    case "BestMove2":
                        move = chess.BestMove2(color, 0);
                        break;
                    case "BestMove3":
                        // The return value is not used here; the chosen move is read from the
                        // bestM field that the call leaves behind.
                        chess.BestMove3(color, 0, 3, -10000);
                        move = chess.bestM;
                        break;
                    case "DoMove4":
                        move = chess.DoMove4(color, 4);
                        break;
                }
                // DoBestMove has played its move already.
                if (search != "DoBestMove")
                    chess.DoMove(move);
                Console.WriteLine(move.ToString());
            }

            // Application.Run blocks until the Engine window closes; the move list window is shown
            // alongside it.
            if (search == "AB")
            {
                chess.bestmoves.Show();
                Application.Run(chess.e);
            }
        }
    }
}
