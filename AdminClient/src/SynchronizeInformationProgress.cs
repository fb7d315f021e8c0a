/*
 * Shows a fixed, centered marquee dialog while information loads from the platform.
 */
using System.Windows.Forms;

namespace AdminClient {
public partial class SynchronizeInformationProgress : Form {
	public SynchronizeInformationProgress() {
		this.InitializeComponent();
	}
}
}
