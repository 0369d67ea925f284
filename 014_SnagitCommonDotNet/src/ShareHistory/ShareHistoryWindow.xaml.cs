namespace SnagitCommonDotNet.ShareHistory
{
    public partial class ShareHistoryWindow
    {
        public ShareHistoryWindow()
        {
            InitializeComponent();
        }
    }
}
