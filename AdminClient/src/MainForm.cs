using System.Windows.Forms;

using PriveTix;
using importExport;

using MideTec;
using Webweaver;

namespace AdminClient {
}
