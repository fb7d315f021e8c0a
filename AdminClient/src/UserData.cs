/*
 * Pairs a WebweaverUser with a ListViewItem so code holding this object reaches both.
 */
using System.Windows.Forms;

namespace AdminClient
{
    public class UserData
    {
        public WebweaverUser WebweaverUserEntry { get; set; }
        public ListViewItem ListViewItemEntry { get; set; }

        /// <summary>
        /// Leaves both properties null until they are assigned.
        /// </summary>
        public UserData()
        {

        }

        public UserData(WebweaverUser webweaverUser, ListViewItem listViewItem)
        {
            WebweaverUserEntry = webweaverUser;
            ListViewItemEntry = listViewItem;
        }
    }
}
