using System.Windows.Forms;

namespace JaltaTra
{
    /// <summary>
    /// Shows the time in lblTime while Library runs its Delay loop.
    /// </summary>
    public partial class win_Delay : Form
    {
        public win_Delay(ref Log LogObj)
        {
            InitializeComponent();
            log = LogObj;
        }
    }
}
