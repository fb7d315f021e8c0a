/*
 * Shows the teachers, pupils and classes that an import will create, one group box each, with a
 * count label over a list box whose items cannot be selected. The constructor builds the controls
 * first, then swaps in localized texts, then fills and sorts each list and puts its count into the
 * matching label. Both buttons only hide the form. The caller learns the choice from the
 * DialogResult set on the clicked button, so that property and the button texts must stay paired.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MideTec; // WebweaverResources
using System;

namespace AdminClient
{
    /// <summary>
    /// Beschreibung für ShowNewImportingElemetsDialog.
    /// </summary>
    public class ShowNewImportingElemetsDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each role has a group box holding its label and list box, and the three groups sit side
        /// by side at the same size.
        /// </summary>
        private System.Windows.Forms.GroupBox ClassesGroupBox;
        private System.Windows.Forms.Label ClassesLabel;
        private System.Windows.Forms.Label PupilLabel;
        private System.Windows.Forms.Label TeacherLabel;
        private System.Windows.Forms.Button DismissButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.ListBox ClassesListBox;
        private System.Windows.Forms.ListBox PupilListBox;
        private System.Windows.Forms.GroupBox PupilGroupBox;
        private System.Windows.Forms.ListBox TeacherListBox;
        private System.Windows.Forms.GroupBox TeacherGroupbox;

        #region Windows-Formular-Designercode
        /// <summary>
        /// Benutzerdefinierte Initialisierung. lädt die Lehrer-, Schüler- und Klassendaten in den Dialog
        /// </summary>
        public ShowNewImportingElemetsDialog(List<LusdTeacher> newTeacherList, List<LusdPupil> newPupilsList, List<LusdClasses> newClassesList)
        {
            //
            // Required für Windows Form Designer-Unterstützung
            //
            InitializeComponent();

            // Designer texts are replaced by localized resources. The three labels must be set
            // here, before the %1 replacements below, or the count would go into the designer text
            // and then be overwritten.
            TeacherGroupbox.Text = WebweaverResources.GetString("Admin.RoleId0.Text");
            PupilGroupBox.Text = WebweaverResources.GetString("Admin.RoleId1.Text");
            ClassesGroupBox.Text = WebweaverResources.GetString("Admin.RoleId19.Text");
            TeacherLabel.Text = WebweaverResources.GetString("Admin.ShowNewImportingElementsDialogClass.TeacherLabel.Text");
            PupilLabel.Text = WebweaverResources.GetString("Admin.ShowNewImportingElementsDialogClass.PupilLabel.Text");
            ClassesLabel.Text = WebweaverResources.GetString("Admin.ShowNewImportingElementsDialogClass.ClassesLabel.Text");
            OKButton.Text = WebweaverResources.GetString("Admin.ShowNewImportingElementsDialogClass.OKButton.Text");
            DismissButton.Text = WebweaverResources.GetString("DismissButton.Text");
            this.Text = WebweaverResources.GetString("Admin.ShowNewImportingElementsDialogClassTitle.Text");
            // Items are shown through their ToString. Sorted is set after filling, which sorts the
            // items already added. A null list throws here.
            for (int x = 0; x < newTeacherList.Count; x++) TeacherListBox.Items.Add(newTeacherList[x]);
            TeacherListBox.Sorted = true;
            // %1 stands for the count: 12 teachers turn the text into "12 Lehrer werden neu
            // angelegt". A resource text without %1 shows no number.
            TeacherLabel.Text = TeacherLabel.Text.Replace("%1", newTeacherList.Count.ToString());

            // Pupils and classes go through the same fill, sort and count steps as teachers. An
            // empty list leaves its box empty and puts 0 into the label.
            for (int x = 0; x < newPupilsList.Count; x++) PupilListBox.Items.Add(newPupilsList[x]);
            PupilListBox.Sorted = true;
            PupilLabel.Text = PupilLabel.Text.Replace("%1", newPupilsList.Count.ToString());

            for (int x = 0; x < newClassesList.Count; x++) ClassesListBox.Items.Add(newClassesList[x]);
            ClassesListBox.Sorted = true;
            // The caller's lists are not kept: once the constructor returns, the dialog holds only
            // the items copied into the three boxes.
            ClassesLabel.Text = ClassesLabel.Text.Replace("%1", newClassesList.Count.ToString());

        }
        
        /// <summary>
        /// OKButton carries DialogResult.OK, so a modal caller receives OK. Hide takes the form off
        /// screen without disposing it.
        /// </summary>
        private void OKButtonClick(object sender, EventArgs e)
        {
            Hide();
            // DoEvents handles pending window messages, so the hidden form vanishes from the
            // screen before the caller goes on with its next steps.
            Application.DoEvents();
        }
        
        /// <summary>
        /// DismissButton carries DialogResult.Abort, not Cancel, so callers must test for OK or
        /// Abort.
        /// </summary>
        private void DismissButtonClick(object sender, EventArgs e)
        {
            // Works the same as the OK handler. The two differ only in the DialogResult set on
            // their buttons in InitializeComponent.
            Hide();
            Application.DoEvents();
        }
        
    
        /// <summary>
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is true when Dispose is called from code and false when the finalizer
            // runs. Only in the first case are the designer components released.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base call is made in both cases, so the form's own resources and its child
            // controls are still released.
            base.Dispose( disposing );
        }
        
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.TeacherGroupbox = new System.Windows.Forms.GroupBox();
            this.TeacherLabel = new System.Windows.Forms.Label();
            this.TeacherListBox = new System.Windows.Forms.ListBox();
            this.PupilGroupBox = new System.Windows.Forms.GroupBox();
            this.PupilLabel = new System.Windows.Forms.Label();
            this.PupilListBox = new System.Windows.Forms.ListBox();
            this.ClassesGroupBox = new System.Windows.Forms.GroupBox();
            this.ClassesLabel = new System.Windows.Forms.Label();
            this.ClassesListBox = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.DismissButton = new System.Windows.Forms.Button();
            this.TeacherGroupbox.SuspendLayout();
            this.PupilGroupBox.SuspendLayout();
            this.ClassesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // TeacherGroupbox
            // 
            this.TeacherGroupbox.Controls.Add(this.TeacherLabel);
            this.TeacherGroupbox.Controls.Add(this.TeacherListBox);
            this.TeacherGroupbox.Location = new System.Drawing.Point(12, 12);
            this.TeacherGroupbox.Name = "TeacherGroupbox";
            this.TeacherGroupbox.Size = new System.Drawing.Size(213, 377);
            this.TeacherGroupbox.TabIndex = 0;
            this.TeacherGroupbox.TabStop = false;
            this.TeacherGroupbox.Text = "Lehrer";
            // 
            // TeacherLabel
            // 
            this.TeacherLabel.Location = new System.Drawing.Point(6, 19);
            this.TeacherLabel.Name = "TeacherLabel";
            this.TeacherLabel.Size = new System.Drawing.Size(201, 46);
            this.TeacherLabel.TabIndex = 1;
            this.TeacherLabel.Text = "%1 Lehrer werden neu angelegt";
            // 
            // TeacherListBox
            // 
            this.TeacherListBox.FormattingEnabled = true;
            this.TeacherListBox.Location = new System.Drawing.Point(6, 68);
            this.TeacherListBox.Name = "TeacherListBox";
            this.TeacherListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.TeacherListBox.Size = new System.Drawing.Size(201, 303);
            this.TeacherListBox.TabIndex = 0;
            // 
            // PupilGroupBox
            // 
            this.PupilGroupBox.Controls.Add(this.PupilLabel);
            this.PupilGroupBox.Controls.Add(this.PupilListBox);
            this.PupilGroupBox.Location = new System.Drawing.Point(240, 12);
            this.PupilGroupBox.Name = "PupilGroupBox";
            this.PupilGroupBox.Size = new System.Drawing.Size(213, 377);
            this.PupilGroupBox.TabIndex = 1;
            this.PupilGroupBox.TabStop = false;
            this.PupilGroupBox.Text = "Schüler";
            // 
            // PupilLabel
            // 
            this.PupilLabel.Location = new System.Drawing.Point(6, 16);
            this.PupilLabel.Name = "PupilLabel";
            this.PupilLabel.Size = new System.Drawing.Size(201, 49);
            this.PupilLabel.TabIndex = 2;
            this.PupilLabel.Text = "%1 Schüler werden neu angelegt";
            // 
            // PupilListBox
            // 
            this.PupilListBox.FormattingEnabled = true;
            this.PupilListBox.Location = new System.Drawing.Point(6, 68);
            this.PupilListBox.Name = "PupilListBox";
            this.PupilListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.PupilListBox.Size = new System.Drawing.Size(201, 303);
            this.PupilListBox.TabIndex = 1;
            // 
            // ClassesGroupBox
            // 
            this.ClassesGroupBox.Controls.Add(this.ClassesLabel);
            this.ClassesGroupBox.Controls.Add(this.ClassesListBox);
            this.ClassesGroupBox.Location = new System.Drawing.Point(472, 12);
            this.ClassesGroupBox.Name = "ClassesGroupBox";
            this.ClassesGroupBox.Size = new System.Drawing.Size(213, 377);
            this.ClassesGroupBox.TabIndex = 2;
            this.ClassesGroupBox.TabStop = false;
            this.ClassesGroupBox.Text = "Klassen";
            // 
            // ClassesLabel
            // 
            this.ClassesLabel.Location = new System.Drawing.Point(6, 19);
            this.ClassesLabel.Name = "ClassesLabel";
            this.ClassesLabel.Size = new System.Drawing.Size(201, 35);
            this.ClassesLabel.TabIndex = 3;
            this.ClassesLabel.Text = "%1 Klassen und Zuordnungen werden neu angelegt";
            // 
            // ClassesListBox
            // 
            this.ClassesListBox.FormattingEnabled = true;
            this.ClassesListBox.Location = new System.Drawing.Point(6, 68);
            this.ClassesListBox.Name = "ClassesListBox";
            this.ClassesListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.ClassesListBox.Size = new System.Drawing.Size(201, 303);
            this.ClassesListBox.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(175, 395);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(104, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "Fortfahren";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // DismissButton
            // 
            this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.DismissButton.Location = new System.Drawing.Point(416, 395);
            this.DismissButton.Name = "DismissButton";
            this.DismissButton.Size = new System.Drawing.Size(104, 23);
            this.DismissButton.TabIndex = 4;
            this.DismissButton.Text = "Abbrechen";
            this.DismissButton.UseVisualStyleBackColor = true;
            this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
            // 
            // ShowNewImportingElemetsDialogClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 430);
            this.Controls.Add(this.DismissButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ClassesGroupBox);
            this.Controls.Add(this.PupilGroupBox);
            this.Controls.Add(this.TeacherGroupbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowNewImportingElemetsDialogClass";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Neu anzulegende Elemente";
            this.TeacherGroupbox.ResumeLayout(false);
            this.PupilGroupBox.ResumeLayout(false);
            this.ClassesGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
