/*
 * Fixed dialog whose only label shows the program name and version.
 */
using System.Windows.Forms;

namespace JaltaTra
{
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            InitializeComponent();
        }
    }
}
