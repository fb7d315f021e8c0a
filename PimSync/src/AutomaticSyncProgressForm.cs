/*
 * Shows a small, centred progress window for automatic synchronisation, with one progress bar
 * inside a group box and no close, minimise or maximise buttons. The constructor builds the
 * controls and then replaces the designer's German captions with localized resource strings.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Webweaver;

namespace PimSync
	{
	///<summary>
	///Anzeige Formuler fuer den Automatischen Datenabgleich
	///</summary>
	public class AutomaticSyncProgressForm : Form
		{
		#region Constructor

		///<summary>
		///Konstruktor
		///</summary>
		public AutomaticSyncProgressForm()
			{
			// Must run before the resource lookups below, since MainGroupBox is null until this
			// creates it.
			InitializeComponent();
			WebweaverResourcesClass Resources = new WebweaverResourcesClass(typeof(AutomaticSyncProgressForm));
			MainGroupBox.Text = Resources.GetString( "PimSync.AutomaticSyncProgressForm.MainGroupBox.Text" );
			this.Text = Resources.GetString( "PimSync.AutomaticSyncProgressFormTitle.Text" ); ;
			}

		#endregion

		#region Dispose Method

		///<summary>
		///Clean up any resources being used.
		///</summary>
		///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
			{
			if( disposing && ( components != null ) )
				{
				components.Dispose();
				}
			base.Dispose( disposing );
			}

		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Public so callers can update progress directly; Step is 1, so each PerformStep call adds
		/// one.
		/// </summary>
		public System.Windows.Forms.ProgressBar MainProgressBar;
		private System.Windows.Forms.GroupBox MainGroupBox;

		///<summary>
		///Required method for Designer support - do not modify
		///the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
			{
			this.MainGroupBox = new System.Windows.Forms.GroupBox();
			this.MainProgressBar = new System.Windows.Forms.ProgressBar();
			this.MainGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			// MainGroupBox
			//
			this.MainGroupBox.Controls.Add( this.MainProgressBar );
			this.MainGroupBox.Location = new System.Drawing.Point( 12, 12 );
			this.MainGroupBox.Name = "MainGroupBox";
			this.MainGroupBox.Size = new System.Drawing.Size( 426, 57 );
			this.MainGroupBox.TabIndex = 0;
			this.MainGroupBox.TabStop = false;
			this.MainGroupBox.Text = "Fortschritt";
			//
			// MainProgressBar
			//
			this.MainProgressBar.Location = new System.Drawing.Point( 6, 19 );
			this.MainProgressBar.Name = "MainProgressBar";
			this.MainProgressBar.Size = new System.Drawing.Size( 414, 23 );
			this.MainProgressBar.Step = 1;
			this.MainProgressBar.TabIndex = 0;
			//
			// AutomaticSyncProgressForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 450, 85 );
			this.ControlBox = false;
			this.Controls.Add( this.MainGroupBox );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AutomaticSyncProgressForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WebWeaver Desktop - Automatische Synchronisation";
			this.MainGroupBox.ResumeLayout( false );
			this.ResumeLayout( false );
			}

		#endregion
		}
	}
