/*
 * Form with a public list view whose Player, Move and Rating columns show rated moves.
 */
using System.Windows.Forms;

namespace ChessEngine
{
    public partial class BestMoves : Form
    {
        public BestMoves()
        {
            InitializeComponent();
        }
    }
}
