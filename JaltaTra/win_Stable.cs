using System.Windows.Forms;

namespace JaltaTra
{
    /// <summary>
    /// Shows the time in lblTime while Library runs its Wait Stable loop.
    /// </summary>
    public partial class win_Stable : Form
    {
        public win_Stable(ref Log LogObj)
        {
            InitializeComponent();
            log = LogObj;
        }
    }
}
