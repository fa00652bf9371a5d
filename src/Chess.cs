/*
 * Plays chess on a 12×12 int array whose two-cell border of OutOfField codes stops sliding rays
 * and knight jumps without bounds checks; the 64 playable squares sit at index 26 + column +
 * 12·row. GetMoves lists the moves for a color (1 white, -1 black), and Rate scores a position
 * white-positive as ten times material plus the mobility difference. Several searches build on
 * these two: one-ply, fixed-depth minimax, best-first and alpha-beta variants. The searches play
 * moves on field in place and restore it before returning. Changes that persist come from DoMove,
 * which DoBestMove calls; DoMove4 calls it too but restores field afterwards. AB runs the Max/Min
 * pair, records each searched node in a TreeSave tree for e.treeView1, and lists root moves in
 * bestmoves.listView1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ChessEngine
{
    class Chess
    {
        /// <summary>
        /// The board read and changed by every method; the constructor points it at start, so both
        /// names share one array and moves also alter start.
        /// </summary>
        public int[] field;
        /// <summary>
        /// White pieces fill rows 2 and 3 and black rows 8 and 9, so white pawns stand at i == 1
        /// and black pawns at i == 6 in GetMoves' loop; index 29 holds the white king (0), which
        /// ToMove prints as E1.
        /// </summary>
        public int[] start =
        {
        6,6,6,6,6,6,6,6,6,6,6,6,
        6,6,6,6,6,6,6,6,6,6,6,6,
        6,6,2,4,3,0,1,3,4,2,6,6,
        6,6,5,5,5,5,5,5,5,5,6,6,
        6,6,7,7,7,7,7,7,7,7,6,6,
        6,6,7,7,7,7,7,7,7,7,6,6,
        6,6,7,7,7,7,7,7,7,7,6,6,
        6,6,7,7,7,7,7,7,7,7,6,6,
        6,6,13,13,13,13,13,13,13,13,6,6,
        6,6,10,12,11,8,9,11,12,10,6,6,
        6,6,6,6,6,6,6,6,6,6,6,6,
        6,6,6,6,6,6,6,6,6,6,6,6
    };
        

        /// <summary>
        /// Indexed by the white code, or by the black code minus 8: king, queen, rook, bishop,
        /// knight, pawn. Rate multiplies these by ten, so a pawn weighs 10 against 1 per available
        /// move.
        /// </summary>
        public int[] F_rating = { 200, 9, 5, 3, 3, 1 };

        public BestMoves bestmoves;

        /// <summary>
        /// Root move chosen by BestMove3, its Rating set to the score from the mover's side.
        /// </summary>
        public Move bestM;

        /// <summary>
        /// Root move under which the AlphaBeta overloads are currently searching; copied into
        /// endmove when the start side improves.
        /// </summary>
        Move aktmove;

        /// <summary>
        /// Result of the AlphaBeta overloads; AB clears it to null before searching.
        /// </summary>
        public Move endmove;

        int startcolor;

        /// <summary>
        /// Depth at which the three- and four-argument AlphaBeta overloads recognise the root; only
        /// AB sets it, together with startcolor.
        /// </summary>
        int startdepth;

        /// <summary>
        /// Even indices 0, 2, 4, 6 are orthogonal steps (±1, ±12) and odd ones diagonal (±11, ±13);
        /// the rook and bishop loops select them by stepping k by two.
        /// </summary>
        public int[] move_arround = { 1, 13, 12, 11, -1, -13, -12, -11 };
        /// <summary>
        /// ±25 and ±23 cross two rows and one column, ±14 and ±10 one row and two columns; from any
        /// inner square they land inside the two-cell border, e.g. 117 + 25 = 142 &lt; 144.
        /// </summary>
        public int[] move_knight = { -25, -23, -10, 14, 25, 23, 10, -14 };

        /// <summary>
        /// Ply limit for Max and Min; AB resets it to 4 whatever depth it receives.
        /// </summary>
        int maxdepth = 4;

        /// <summary>
        /// Ply counter raised by DoMove; BestMove(int) prints Cmove / 2 + 1 as the move number.
        /// </summary>
        int Cmove = 0;

        /// <summary>
        /// Root moves with their scores, added by Max and Min at depth 0 and sorted by AB to pick
        /// its result.
        /// </summary>
        public List<Move> mov;

        public Engine e;

        /// <summary>
        /// Root of the tree AB records during its Max/Min search.
        /// </summary>
        TreeSave ts;

        /// <summary>
        /// Top five root results of BestMove2, cleared when it starts at iterator 0.
        /// </summary>
        public Move[] best;

        public Chess()
        {
            field = start;
            mov = new List<Move>();
            best = new Move[5];
            e = new Engine();
            bestmoves = new BestMoves();
        }
        /// <summary>
        /// Scans squares from i = 7, j = 7 downward; each piece reaches squares that are empty or
        /// hold an opposing piece, and a capture is an ordinary move onto the occupied square. The
        /// result drives every search and Rate's mobility count.
        /// </summary>
        public Move[] GetMoves(int movecolor)
        {
            List<Move> l = new List<Move>();
            //8x8
            for (int i = 7; i >= 0; i--)
            {
                //8x8
                for (int j = 7; j >= 0; j--)
                {
                    // i = 0, j = 0 gives 26, the first inner square of row 2.
                    int color = 1, ret, o, r, q, s = 26 + j + 12 * i;
                    if (field[s] == (int)Figure.Empty)
                        continue;

                    // Black codes are white codes plus 8, so subtracting 8 lets one switch serve
                    // both colors.
                    if ((ret = field[s]) > 7)
                    {// black
                        color = -1;
                        ret = field[s] - 8;
                    }
                    if (color == movecolor)
                        switch (ret)
                        {
                            case (int)Figure.W_King:
                                for (int k = 7; k >= 0; k--)
                                {
                                    if ((o = field[q = s + move_arround[k]]) == (int)Figure.OutOfField)
                                        continue;
                                    // Opponents are codes 8–13 for white and 0–5 for black; 6
                                    // (border) and 7 (empty) match neither test.
                                    if (o == (int)Figure.Empty)
                                        l.Add(new Move(s, q));
                                    else if ((o > 7 && color == 1) || (o < 6 && color == -1))
                                        l.Add(new Move(s, q));
                                }
                                break;
                            case (int)Figure.W_Queen:
                                for (int k = 7; k >= 0; k--)
                                {
                                    // r steps 1, 2, ... along one direction; the ray ends at the
                                    // border or at the first piece, which is added only if it
                                    // belongs to the opponent.
                                    for (r = 0; (o = field[q = s + move_arround[k] * ++r]) != (int)Figure.OutOfField; )
                                    {
                                        if (o == (int)Figure.Empty)
                                            l.Add(new Move(s, q));
                                        else
                                        {
                                            if ((o > 7 && color == 1) || (o < 6 && color == -1))
                                                l.Add(new Move(s, q));
                                            break;
                                        }
                                    }


                                }
                                break;
                            case (int)Figure.W_Rook:
                                // k takes 6, 4, 2, 0: orthogonal directions only.
                                for (int k = 8; (k -= 2) >= 0;)
                                {
                                    for (r = 0; (o = field[q = s + move_arround[k] * ++r]) != (int)Figure.OutOfField; )
                                    {
                                        if (o == (int)Figure.Empty)
                                            l.Add(new Move(s, q));
                                        else
                                        {
                                            if ((o > 7 && color == 1) || (o < 6 && color == -1))
                                                l.Add(new Move(s, q));
                                            break;
                                        }
                                    }
                                }
                                break;
                            case (int)Figure.W_Bishop:
                                // k takes 7, 5, 3, 1: diagonal directions only.
                                for (int k = 9; (k -= 2) > 0; )
                                {
                                    for (r = 0; (o = field[q = s + move_arround[k] * ++r]) != (int)Figure.OutOfField; )
                                    {
                                        if (o == (int)Figure.Empty)
                                            l.Add(new Move(s, q));
                                        else
                                        {
                                            if ((o > 7 && color == 1) || (o < 6 && color == -1))
                                                l.Add(new Move(s, q));
                                            break;
                                        }
                                    }
                                }
                                break;
                            case (int)Figure.W_NKnight:
                                for (int k = 7; k >= 0; k--)
                                {
                                    if ((o = field[q = s + move_knight[k]]) == (int)Figure.OutOfField)
                                        continue;
                                    if (o == (int)Figure.Empty)
                                        l.Add(new Move(s, q));
                                    else if ((o > 7 && color == 1) || (o < 6 && color == -1))
                                        l.Add(new Move(s, q));
                                }
                                break;
                            case (int)Figure.W_Pawn:
                                //first move double
                                if ((o = field[q = s + 12 * color]) == (int)Figure.Empty)
                                {
                                    l.Add(new Move(s, q));
                                    // Reached only when the single-step square is empty; the
                                    // double step also needs the square beyond empty and is
                                    // allowed from row i == 1 or i == 6 for either color.
                                    if ((i == 1 || i == 6))
                                    {
                                        if ((o = field[q = s + 2 * 12 * color]) == (int)Figure.Empty)
                                            l.Add(new Move(s, q));

                                    }

                                }
                                // The diagonal squares s + 11·color and s + 13·color are added
                                // only when they hold an opposing piece.
                                if ((o = field[q = s + 11 * color]) != (int)Figure.OutOfField)
                                    if (o != (int)Figure.Empty)
                                        if ((o > 7 && color == 1) || (o < 6 && color == -1))
                                            l.Add(new Move(s, q));
                                if ((o = field[q = s + 13 * color]) != (int)Figure.OutOfField)
                                    if (o != (int)Figure.Empty)
                                        if ((o > 7 && color == 1) || (o < 6 && color == -1))
                                            l.Add(new Move(s, q));
                                break;
                            default:
                                // ret is 0–5 for every piece code, so this is reached only if an
                                // inner square holds 6 or a value outside the enum.
                                throw new Exception();
                        }


                }
            }

            return l.ToArray();
        }

        /// <summary>
        /// Overwrites the destination, so a captured piece is gone for good; searches that must
        /// undo a move write field directly instead.
        /// </summary>
        public void DoMove(Move m)
        {
            Cmove++;
            field[m.To] = field[m.From];
            field[m.From] = (int)Figure.Empty;

        }

        /// <summary>
        /// Minimax over the board in place: each move is applied, searched, then restored from
        /// backup. At depth 0 the chosen move is kept in bestM. The result is multiplied by color
        /// so each level compares from its own side, and the best is returned white-positive.
        /// </summary>
        public int BestMove3(int color, int tiefe, int maxtiefe, int max)
        {
            //Gibt maximum zurueck.
            int ret = 0;

            // Rate() is white-positive; the caller multiplies it by its color.
            if (tiefe == maxtiefe)
                return Rate();

            Move[] ar = GetMoves(color);

            //gehe alle Zuege durch.
            foreach (Move mov in ar)
            {
                int backup;

                /*Zug ausfuehren*/
                backup = field[mov.To];
                field[mov.To] = field[mov.From];
                field[mov.From] = (int)Figure.Empty;

                int j = 0;
                // Prints each visited move indented four spaces per level, tracing the whole tree
                // on the console.
                while (j != tiefe)
                {
                    Console.Write("    ");
                    j++;
                }
                Console.WriteLine(mov.ToString());

                // The child returns its best times its own color, i.e. white-positive; multiplying
                // by color gives this side's view. Example: a black child with best 30 returns
                // -30, and white (color 1) sees -30.
                ret = BestMove3(color * -1, tiefe + 1, maxtiefe, -10000) * color;

                // Undo restores the board before the result is compared.
                field[mov.From] = field[mov.To];
                field[mov.To] = backup;

                // Ties at the root also replace bestM before max is compared, so among equal
                // scores the later move wins.
                if (max == ret && tiefe == 0)
                {
                    bestM = mov; bestM.Rating = ret;
                }

                if (ret > max)
                {

                    max = ret;
                    if (tiefe == 0)
                    {
                        bestM = mov;
                        bestM.Rating = ret;
                    }
                }
            }

            // With no moves, max is still the bound passed in; every child call gets -10000.
            return max * color;
        }

        /// <summary>
        /// Best-first search: the open list starts with the root moves scored by Rate(m) · color,
        /// and each of depth rounds expands the top entry by replaying its prev chain, generating,
        /// scoring and linking the replies, then restoring the board. The root move of the final
        /// top entry's chain is returned. l[0] is read, so the side needs at least one move.
        /// </summary>
        public Move DoMove4(int color, int depth)
        {
            List<Move> l = new List<Move>();

            l.AddRange(GetMoves(color));

            int i = 0;
            while (i != l.Count)
            {
                l[i].Rating = Rate(l[i]) * color;
                
                i++;
            }
            // CompareTo orders by descending Rating, so l[0] is the highest-rated entry.
            l.Sort();




            // Holds all 144 cells; refilled each round so that round's replayed moves can be
            // undone wholesale.
            int[] backup_field = new int[12 * 12];

            for (int k = 0; k < depth; k++)
            {
                i = 0;
                while (i != field.Length)
                {
                    backup_field[i] = field[i];
                    i++;
                }

                Stack<Move> s = new Stack<Move>();

                Move m = l[0];

                // Walks from the leaf back to its root move; popping the stack then plays them
                // root first.
                while (m != null)
                {
                    s.Push(m);
                    m = m.prev;
                }

                // DoMove raises Cmove for every replayed move, so it is saved and put back along
                // with the board.
                int backup_cmove = Cmove;
                while (s.Count != 0)
                    DoMove(s.Pop());

                // count is l[0]'s ply index (root moves 0): even count generates for -color, odd
                // for color, so replies to a root move are for -color and get count 1.
                Move[] an = GetMoves((color * (l[0].count % 2 == 0 ? -1 : 1)));
                i = 0;
                while (i != an.Length)
                {
                    an[i].count = l[0].count + 1;
                    an[i].prev = l[0];
                    // Each reply is rated by Rate with the replayed path on the board, scaled by
                    // color times the same parity sign used to generate it.
                    an[i].Rating = Rate(an[i]) * color * (l[0].count % 2 == 0 ? -1 : 1);
                    i++;
                }
                i = 0;
                while (i != field.Length)
                {
                    field[i] = backup_field[i];
                    i++;
                }
                Cmove = backup_cmove;

                // The expanded entry gives way to its replies, and re-sorting picks the next entry
                // to expand at any depth.
                l.RemoveAt(0);
                l.AddRange(an);
                l.Sort();
            }
            Move tmp = l[0];
            // Prints the chain from leaf toward root, then returns the root move, the entry with
            // no prev.
            while (tmp.prev != null)
            {
                Console.Write(tmp.ToString() + " << ");
                tmp = tmp.prev;
            }
            return tmp;

        }



        /// <summary>
        /// Searches maxdepth plies with Max or Min in the window -1000..1000 and returns the best
        /// root move. First it empties mov, e.treeView1's nodes and the bestmoves list, starts a
        /// TreeSave root holding Move(0, 0) and clears endmove; afterwards it shows the recorded
        /// tree and lists each root move's player field, squares and rating / 10. mov[0] is read,
        /// so the side needs a move.
        /// </summary>
        public Move AB(int color, int depth)
        {


            mov.Clear();
            e.treeView1.Nodes.Clear();
            bestmoves.listView1.Items.Clear();
            ts = new TreeSave(new Move(0, 0));
            endmove = null;

            startcolor = color;
            startdepth = depth;

            maxdepth = 4;
            int tmp;
            // White maximizes and black minimizes the white-positive score.
            if (color == 1)
                 tmp = Max(color, -1000, 1000, 0, ref ts);
            else
                tmp = Min(color, -1000, 1000, 0, ref ts);
            Console.WriteLine("Zug Wertung: " + tmp);
            e.treeView1.Nodes.AddRange(getNode(ts));
            // Move.CompareTo sorts by descending rating; for black the list is then reversed, so
            // mov[0] is the root move best for color: the highest rating for white, the lowest for black.
            mov.Sort();
            if (color == -1)
                mov.Reverse();
            for (int i = 0; i != mov.Count; i++)
            {
                bestmoves.listView1.Items.Add(new ListViewItem(new string[] { mov[i].ToPlayer(), mov[i].ToMove(), (mov[i].Rating / 10f).ToString() }));
            }
            return mov[0];
        }

        /// <summary>
        /// Builds TreeNode arrays recursively, each labelled by its Move's ToString; a null node
        /// yields one "Nothing" node and a node without a child array an empty array.
        /// </summary>
        public TreeNode[] getNode(TreeSave t)
        {
            if (t == null)
                return new TreeNode[] { new TreeNode("Nothing") };

            if (t.ts == null)
                return new TreeNode[0];

            List<TreeNode> tn = new List<TreeNode>();
            for (int i = 0; i < t.ts.Length; i++)
            {

                // Max and Min size ts for all moves but return on a cutoff, leaving later slots
                // null; the first null ends the filled part.
                if (t.ts[i] == null)
                {
                    break;
                }
                tn.Add(
                    new TreeNode(
                        t.ts[i].m.ToString(),
                        getNode(t.ts[i])));
            }

            return tn.ToArray();
        }

        /// <summary>
        /// Negamax where tiefe counts down from startdepth: the side to move is startcolor when
        /// startdepth - tiefe is even, otherwise the opponent, and leaves score Rate() with that
        /// sign. At the root a cutoff stores the cutting move in endmove; otherwise the moves are
        /// sorted by Rating and the highest becomes endmove.
        /// </summary>
        int AlphaBeta(int tiefe, int alpha, int beta)
        {
            if (tiefe == 0)
                return Rate() * ((startdepth - tiefe) % 2 == 0 ? 1 : -1) * startcolor;

            int tmp;
            // This local mov hides the field of the same name, so the field's list is untouched.
            Move[] mov = GetMoves(((startdepth - tiefe) % 2 == 0 ? 1 : -1) * startcolor);

            for (int i = 0; i != mov.Length; i++)
            {
                int backup = field[mov[i].To];
                field[mov[i].To] = field[mov[i].From];
                field[mov[i].From] = (int)Figure.Empty;

                tmp = -AlphaBeta(tiefe - 1, -beta, -alpha);

                // Keeps the negated child score, from this node's side, for the root sort.
                mov[i].Rating = tmp;

                field[mov[i].From] = field[mov[i].To];
                field[mov[i].To] = backup;

                if (tmp >= beta)
                {
                    if (tiefe == startdepth)
                        endmove = mov[i];
                    // The cutoff returns beta itself, not the score found.
                    return beta;
                }
                if (tmp > alpha)
                    alpha = tmp;

            }
            if (tiefe == startdepth)
            {
                Array.Sort(mov);
                endmove = mov[0];
            }
            return alpha;
        }

        /// <summary>
        /// Minimizing half of AB's search on white-positive Rate() values. Each move gets a
        /// TreeSave child, is played, searched by Max, and its node's move is replaced by a copy
        /// holding the score, depth + 1 and a text of the window and call. A score at or below
        /// alpha returns at once; otherwise beta falls to the lowest score and is returned, staying
        /// the passed beta when nothing scores lower.
        /// </summary>
        int Min(int color, int alpha, int beta, int depth, ref TreeSave t)
        {
            if (depth == maxdepth)
                return Rate();

            int min;

            // MIN MOVES
            Move[] ar = GetMoves(color);
            t.ts = new TreeSave[ar.Length];
            for (int i = 0; i != ar.Length; i++)
            {
                t.ts[i] = new TreeSave(ar[i]);
                int backup = field[ar[i].To];
                field[ar[i].To] = field[ar[i].From];
                field[ar[i].From] = (int)Figure.Empty;
                min = Max(color * -1, alpha, beta, depth + 1, ref t.ts[i]);
                t.ts[i].m = new Move(ar[i], min, depth + 1, "Alpha = " + alpha + "; Beta = " + beta + " {" + min + " = Max(" + color * -1 + ", " + alpha + ", " + beta + ", depth + 1, ref t.ts[i])}");

                // Root moves also go into mov, which AB sorts afterwards.
                if (depth == 0)
                    mov.Add(new Move(ar[i], min, depth + 1));

                // The board is restored before the cutoff test, so an early return leaves field as
                // it was.
                field[ar[i].From] = field[ar[i].To];
                field[ar[i].To] = backup;
                if (min <= alpha)
                    return min;

                if (min < beta)
                    beta = min;
            }

            return beta;
        }

        
        /// <summary>
        /// The ref argument is only read.
        /// </summary>
        public TreeNode GotoNext(ref TreeNode tn, int i)
        {
            return tn.Nodes[i];
        }

        /// <summary>
        /// Mirror of Min for the maximizing side: a score at or above beta returns at once, else
        /// alpha rises to the best score and is returned. Example: with beta 40, a child scoring 55
        /// returns 55 and later children are skipped.
        /// </summary>
        int Max(int color, int alpha, int beta, int depth, ref TreeSave t)
        {
            if (depth == maxdepth)
                return Rate();

            int max;

            // MAX MOVES
            Move[] ar = GetMoves(color);
            t.ts = new TreeSave[ar.Length];
            for (int i = 0; i != ar.Length; i++)
            {
                t.ts[i] = new TreeSave(ar[i]);
                int backup = field[ar[i].To];
                field[ar[i].To] = field[ar[i].From];
                field[ar[i].From] = (int)Figure.Empty;
                max = Min(color * -1, alpha, beta, depth + 1, ref t.ts[i]);
                t.ts[i].m = new Move(ar[i], max, depth + 1, "Alpha = " + alpha + "; Beta = " + beta + " {" + max + " = Min(" + color * -1 + ", " + alpha + ", " + beta + ", depth + 1, ref t.ts[i])}");

                if (depth == 0)
                    mov.Add(new Move(ar[i], max, depth + 1));

                field[ar[i].From] = field[ar[i].To];
                field[ar[i].To] = backup;

                //PRUNE
                if (max >= beta)
                    return max;

                if (max > alpha)
                    alpha = max;
            }

            return alpha;
        }

        /// <summary>
        /// Negamax: depth counts down, leaves return Rate() · color and each child score is
        /// negated. aktmove is set only when depth equals startdepth, so that value must match the
        /// root depth. endmove takes the current root move whenever a startcolor node raises alpha
        /// or cuts off, at any depth.
        /// </summary>
        public int AlphaBeta(int color, int depth, int alpha, int beta)
        {
            if (depth == 0)
                return Rate() * color;

            int b;
            Move[] ar = GetMoves(color);


            foreach (Move m in ar)
            {
                if (depth == startdepth)
                    aktmove = m;
                int backup = field[m.To];
                field[m.To] = field[m.From];
                field[m.From] = (int)Figure.Empty;

                b = -AlphaBeta(-color, depth - 1, -beta, -alpha);

                field[m.From] = field[m.To];
                field[m.To] = backup;

                if (b > alpha)
                {
                    if (startcolor == color)
                        endmove = aktmove;
                    alpha = b;

                }
                if (alpha >= beta)
                {
                    if (startcolor == color)
                        endmove = aktmove;
                    // alpha is at least beta here and is returned as it stands.
                    return alpha;
                }
            }
            return alpha;
        }

        /// <summary>
        /// Evaluation is taken from the start side's view, so the start side raises alpha while the
        /// other side lowers beta.
        /// </summary>
        public int AlphaBeta(int color, int tiefe, int maxtiefe, int alpha, int beta)
        {
            //Gibt maximum zurueck.


            if (tiefe == maxtiefe)
                return Rate() * startcolor;

            int b;
            Move[] ar = GetMoves(color);

            //gehe alle Zuege durch.
            foreach (Move mov in ar)
            {
                // Marks the root move under which the rest of this subtree is searched.
                if (tiefe == 0)
                    aktmove = mov;
                int backup;

                /*Zug ausfuehren*/
                backup = field[mov.To];
                field[mov.To] = field[mov.From];
                field[mov.From] = (int)Figure.Empty;
                b = AlphaBeta(color * -1, tiefe + 1, maxtiefe, alpha, beta);
                // b is the reply subtree's score from the start side's view.
                mov.Rating = b;
                int j = 0;
                while (j != tiefe)
                {
                    Console.Write("    ");
                    j++;
                }
                Console.WriteLine(mov.ToString());


                field[mov.From] = field[mov.To];
                field[mov.To] = backup;

                // The start side raises alpha and cuts when alpha reaches beta; the other side
                // lowers beta. endmove follows aktmove whenever the start side improves, at any
                // depth.
                if (color == startcolor)
                {
                    if (b > alpha)
                    {
                        if (startcolor == color)
                            endmove = aktmove;
                        alpha = b;

                    }

                    if (alpha >= beta)
                    {
                        if (startcolor == color)
                            endmove = aktmove;
                        return alpha;
                    }
                }
                else
                {
                    if (b < beta)
                    {
                        if (startcolor == color)
                            endmove = aktmove;
                        beta = b;

                    }

                    if (alpha >= beta)
                    {
                        if (startcolor == color)
                            endmove = aktmove;
                        return beta;
                    }
                }
            }

            // Without a cutoff this side's bound is returned, which is the passed bound when there
            // are no moves.
            return color == startcolor ? alpha : beta;
        }

        /// <summary>
        /// BestMove(movecolor, 0, 2) recurses at iterators 0 and 1 and rates after the third move,
        /// so three plies are searched; a null result plays nothing.
        /// </summary>
        public Move DoBestMove(int movecolor)
        {
            Move move = BestMove(movecolor, 0, 2);
            if (move != null)
                DoMove(move);
            return move;
        }

        /// <summary>
        /// One-ply choice using Rate(m) * movecolor so both sides maximize. With no moves it prints
        /// and returns null.
        /// </summary>
        public Move BestMove(int movecolor)
        {
            // Used only for the elapsed time in the summary line.
            DateTime dt = DateTime.Now;

            Move[] l = GetMoves(movecolor);
            if (l.Length == 0)
            {
                Console.WriteLine("PATT!");
                return null;
            }

            int max = -12000;
            Move maxm = null;

            foreach (Move m in l)
            {
                int value = Rate(m) * movecolor;
                Console.WriteLine("-" + m.ToString() + ": " + (value / 10f) * movecolor);
                // The first move is always taken, so -12000 never wins; later moves replace it
                // only when strictly better, so ties keep the earlier one.
                if (maxm == null)
                {
                    maxm = m;
                    max = value;
                }

                if (value > max)
                {
                    max = value;
                    maxm = m;
                }
            }

            // Cmove counts plies, so Cmove = 3 prints move 2; the score is made white-positive
            // again before printing.
            Console.Write("" + (Cmove / 2 + 1) + ". [" + (DateTime.Now - dt) + "] " + (max * movecolor) / 10f + ": ");
            return maxm;
        }

        /// <summary>
        /// Minimax whose returned Move carries a white-positive Rating: at iterator == depth each
        /// move is scored by Rate() after it is played, otherwise by the best reply one level down.
        /// Each side keeps the move maximizing Rating · color, and &gt;= lets ties go to the later
        /// move. Only squares and rating are copied; with no moves null is returned.
        /// </summary>
        public Move BestMove(int color, int iterator, int depth)
        {


            Move[] l = GetMoves(color);

            Move aktMax = null;
            int max = -10000;

            foreach (Move m in l)
            {
                int backup = field[m.To];
                field[m.To] = field[m.From];
                field[m.From] = (int)Figure.Empty;
                Move tmov;
                if (iterator < depth)
                    tmov = BestMove(color * -1, iterator + 1, depth);
                else
                    tmov = new Move(m, Rate());
                if (tmov.Rating * color >= max)
                {
                    aktMax = new Move(m, tmov.Rating);
                    max = tmov.Rating * color;
                }
                field[m.From] = field[m.To];
                field[m.To] = backup;
            }

            return aktMax;

        }

        /// <summary>
        /// Selective negamax: moves are scored one ply deep with Rate(m) · color and sorted, and
        /// the top one returns unsearched at iterator 3, or past iterator 1 when even the top score
        /// is below 1. Otherwise each move is searched and the child results, negated and
        /// relabelled, are sorted to pick this level's choice. l[0] needs one move, and storing
        /// best at the root needs five.
        /// </summary>
        public Move BestMove2(int color, int iterator)
        {
            if (iterator == 0)
            {
                //Buffer leaeren...
                for (int j = 0; j != 5; j++)
                    best[j] = null;
            }




            Move[] l = GetMoves(color);

            Move[] endmove = new Move[l.Length];

            for (int i = 0; i != l.Length; i++)
            {
                l[i].Rating = Rate(l[i]) * color;
            }
            Array.Sort(l);


            // && binds tighter than ||: (iterator > 1 && l[0].Rating < 1) || iterator == 3.
            if (iterator > 1 && l[0].Rating < 1 || iterator == 3)
                return l[0];

            for (int i = 0; i < l.Length; i++)
            {
                int backup = field[l[i].To];
                field[l[i].To] = field[l[i].From];
                field[l[i].From] = (int)Figure.Empty;
                endmove[i] = BestMove2(color * -1, iterator + 1);
                // The reply's score is negated to this side's view and relabelled with this ply's move.
                endmove[i].Rating = -endmove[i].Rating;
                endmove[i].From = l[i].From;
                endmove[i].To = l[i].To;
                field[l[i].From] = field[l[i].To];
                field[l[i].To] = backup;
            }
            Array.Sort(endmove);

            if (iterator == 0)
            {
                for (int j = 0; j != 5; j++)
                    best[j] = endmove[j];
            }
            return endmove[0];
        }

        /// <summary>
        /// Same score as Rate(), for the position after m: m is written to field, scored, then
        /// undone without touching Cmove.
        /// </summary>
        public int Rate(Move m)
        {

            int backup = field[m.To];
            field[m.To] = field[m.From];
            field[m.From] = (int)Figure.Empty;
            //rating (white is positive, black in negative)
            int rate = 0;

            int ret;
            for (int i = 7; i >= 0; i--)
            {
                for (int j = 7; j >= 0; j--)
                {

                    int s = 26 + j + 12 * i;

                    if ((ret = field[s]) < 6)
                        rate += F_rating[ret] * 10;
                    else
                        if (ret > 7)
                        rate -= F_rating[ret - 8] * 10;

                }
            }
            // Both sides' moves are counted regardless of whose turn it is.
            rate += GetMoves(1).Length;

            rate -= GetMoves(-1).Length;
            field[m.From] = field[m.To];
            field[m.To] = backup;
            return rate;
        }

        /// <summary>
        /// White-positive: ten times each white piece value minus the same for black, plus white's
        /// move count minus black's. At the start material is equal and each side has 20 moves (16
        /// pawn, 4 knight), giving 0; an extra white pawn adds 10.
        /// </summary>
        public int Rate()
        {
            int rate = 0;

            int ret;
            for (int i = 7; i >= 0; i--)
            {
                for (int j = 7; j >= 0; j--)
                {

                    int s = 26 + j + 12 * i;

                    // Codes below 6 are white, above 7 black; 6 and 7 add nothing.
                    if ((ret = field[s]) < 6)
                        rate += F_rating[ret] * 10;
                    else
                        if (ret > 7)
                        rate -= F_rating[ret - 8] * 10;

                }
            }
            rate += GetMoves(1).Length;

            rate -= GetMoves(-1).Length;
            return rate;
        }
    }
    /// <summary>
    /// A move between two bordered-array squares with a rating; prev and count chain moves into
    /// paths for DoMove4, and move and info are display data for AB's tree and list.
    /// </summary>
    public class Move : IComparable
    {
        /// <summary>
        /// Reversed so that column index 2 maps to 'H'; ToMove subtracts 2 from the column.
        /// </summary>
        string abc = "HGFEDCBA";

        int from, to, rating;

        public Move prev;

        public int count;

        /// <summary>
        /// Shown by ToPlayer; Max and Min store depth + 1 here and Move(Move, int) sets 1.
        /// </summary>
        public int move;

        string info;

        public Move(int from, int to)
        {
            count = 0;
            this.from = from;
            this.to = to;
            this.rating = 0;
            this.prev = null;
            info = "";
        }

        /// <summary>
        /// Copies only the squares; prev and count keep their default values.
        /// </summary>
        public Move(Move m, int rating)
        {
            move = 1;
            this.from = m.from;
            this.to = m.to;
            this.rating = rating;
            info = "";
        }

        public Move(Move m, int rating, int move)
        {
            this.move = move;
            this.from = m.from;
            this.to = m.to;
            this.rating = rating;
            info = "";
        }

        public Move(Move m, int rating, int move, string info)
        {
            this.move = move;
            this.from = m.from;
            this.to = m.to;
            this.rating = rating;
            this.info = info;
        }

        public override string ToString()
        {
            // Move(0, 0) is the root node AB creates.
            if (from == to && to == 0)
                return "URNODE";
            return ToPlayer() + " " + ToMove() + " [" + (rating / 10f) + "] :: " + info;
        }

        public string ToMove()
        {
            // Example: 29 gives 29 % 12 - 2 = 3 → 'E' and 29 / 12 - 1 = 1, printed "E1".
            return abc[from % 12 - 2] + "" + (from / 12 - 1) + " - " + abc[to % 12 - 2] + "" + (to / 12 - 1);
        }

        public string ToPlayer()
        {
            return "" + move;
        }

        public bool IsEqual(Move m)
        {
            if (m.to == this.to && m.from == this.from)
                return true;
            return false;
        }

        public int From
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
            }
        }

        public int To
        {
            get
            {
                return to;
            }
            set
            {
                to = value;
            }
        }

        public int Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        public int CompareTo(object obj)
        {
            // Compares the other rating with this one, so sorting puts the highest rating first; a
            // non-Move argument throws InvalidCastException.
            return ((Move)obj).rating.CompareTo(rating);
        }


    }

    /// <summary>
    /// Node of the tree AB records: m is the move leading here, replaced by a scored copy after its
    /// search, and ts holds the children, null until Min or Max expands the node.
    /// </summary>
    class TreeSave
    {

        public TreeSave[] ts;

        public Move m;



        public TreeSave(Move m)
        {
            this.m = m;
        }
    }
}
