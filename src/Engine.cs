/*
 * Form with a public, window-filling tree view that displays nodes added by Chess.
 */
using System.Windows.Forms;

namespace ChessEngine
{
    public partial class Engine : Form
    {
        public Engine()
        {
            InitializeComponent();
        }
    }
}
