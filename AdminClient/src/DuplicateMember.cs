using System.Windows.Forms;

using importExport;
using Webweaver;
using MideTec;

namespace AdminClient {
}
