using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PriveTix;
using MideTec;

namespace AdminClient
{
	/// <summary>
	/// This dialog is used for changing the base rights or the member rights of one or several users.
	/// For every right, which is available for the role of the (related) user, one row with radio buttons
	/// (deactivated, active, write, admin and, for several users, unchanged) is created dynamically
	/// and the size of the dialog is adapted to the number of rows.
	/// After pressing OK the selected rights are collected in NewSetRights.
	/// </summary>
	public class MemberRights : System.Windows.Forms.Form
	{
		#region MemberRights private variables and controls

		private System.ComponentModel.IContainer components;

		private Label NoChangeLabel;

		private Label RelatedToLabel;

		private Label AdminLabel;

		private Label WriteLabel;

		private Label ActivateLabel;

		private Label DeactivateLabel;

		private Label FunctionLabel;

		private Button DismissButton;

		private Button OKButton;

		public RadioButton FunctionWriteRadioButton;

		public RadioButton FunctionAdminRadioButton;

		public RadioButton FunctionActiveRadioButton;

		public RadioButton FunctionDeactivatedRadioButton;

		/// <summary>
		/// This is a hidden designer row. The visible rows are the group boxes of the
		/// RightsFunction objects added at run time.
		/// </summary>
		public GroupBox FunctionGroupBox;

		/// <summary>
		/// Static, so the flag is shared by every instance of this dialog. It is cleared when a
		/// dialog is created, in DismissButtonClick and after an accepted OK.
		/// </summary>
		public static bool IsInstituiton
		{
			get;
			set;
		}

		public bool IsBaseRightsForm
		{
			get;
			set;
		}
		#endregion

		#region MemberRights constructors and dialog methods

		/// <summary>
		/// Holds one entry per row, in the order of the role's max base rights list. The index
		/// fixes the row's vertical position.
		/// </summary>
		public List<RightsFunction> AvaiableRightsList
		{
			get;
			set;
		}

		/// <summary>
		/// Filled by OK with function names, each either bare or followed by "_write", "_admin" or
		/// "_nochange".
		/// </summary>
		public List<string> NewSetRights
		{
			get;
			set;
		}

		/// <summary>
		/// In the list overloads this is the first user of the list.
		/// </summary>
		public WebweaverUser ActualUser
		{
			get;
			set;
		}

		public WebweaverUser RelatedUser
		{
			get;
			set;
		}

		/// <summary>
		/// Normal constructor for rights dialog
		/// </summary>
		/// <param name="mode">0, if this form is for setting user base right settings, 1, if this form is for setting user member rights</param>
		public MemberRights(int mode)
		{
			AvaiableRightsList = new List<RightsFunction>();
			NewSetRights = new List<string>();
			IsInstituiton = false;
			AutoScaleMode = AutoScaleMode.Dpi;

			//
			// Needed for Windows Form Designer support
			//  
			InitializeComponent();

			// after setting controls and labels values are set
			// localization is done here
			OKButton.Text = WebweaverResources.GetString("OKButton.Text");
			DismissButton.Text =  WebweaverResources.GetString("DismissButton.Text");
			NoChangeLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.NoChangeLabel.Text");
			DeactivateLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.DeactivateLabel.Text");
			ActivateLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.ActivateLabel.Text");
			WriteLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.WriteLabel.Text");
			AdminLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.AdminLabel.Text");

			// Any mode other than 0 leaves IsBaseRightsForm false.
			if(mode == 0){ // basic rights form
				IsBaseRightsForm = true;
			}

			if(WebweaverConfigurationClass.osVersion != "Windows"){
				Size = new Size(Size.Width, Size.Height);
			}
		}


		/// <summary>
		/// Setting base rights to form
		/// For changing base rights of one user
		/// </summary>
		/// <param name="webweaverUser">Webweaver user for getting base rights</param>
		public void SetBaseRights(WebweaverUser webweaverUser){
			ActualUser = webweaverUser;
			// The institution flag is set only here and in the list overload. A login containing
			// the localized import-users name is excluded.
			if(ActualUser.RoleNumber == 16 && !ActualUser.Login.Contains(WebweaverResources.GetString("Admin.NewImportUsersNameInRightsDialog.Text"))){ // Admin of Institution
				IsInstituiton = true;
			}
			Text = WebweaverResources.GetString("Admin.NewMemberRightsForm.TitleBaseRights");
			Text = Text.Replace("%1", ActualUser.Login);

			// get all rights for this type of user
			List<string> baseRightsList = new List<string>();

			// Every entry whose type equals the role is copied, so the last match wins. With no
			// match the list stays empty, no rows are built and OK closes the dialog at once.
			foreach(MaxBaseRightsEntry maxBaseRightsEntry in WebweaverUser.MaxBaseRightsList){
				if(maxBaseRightsEntry.type == ActualUser.RoleNumber){
					baseRightsList = new List<string>(maxBaseRightsEntry.MaxBaseRightsList);
				}
			}

			// create available rights objects
			// fill them with base rights
			AvaiableRightsList = new List<RightsFunction>();
			foreach(string right in baseRightsList){
				RightsFunction rightsFunction = new RightsFunction();
				if(!right.Contains("_")){
					rightsFunction.FunctionName = right;
				}else{
					// The suffix taken from the last underscore keeps the underscore and is tested
					// with Contains. So "forum_write" gives the name "forum" and the max right
					// "write", while "file_upload" keeps the whole string as its name with no max
					// right. Only the last underscore counts, so "a_b_admin" gives the name "a_b".
					if(right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin")){
						rightsFunction.FunctionName = right.Substring(0, right.LastIndexOf("_"));
					}else{
						rightsFunction.FunctionName = right;
					}
				}
				rightsFunction.FunctionLabel.Text = rightsFunction.FunctionName;
				rightsFunction.FunctionGroupBox.Visible = true;
				rightsFunction.SetCorrectLabel();
				string maxPossibleRight = string.Empty;
				if(right.Contains("_")){
					if(right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin")){
						maxPossibleRight = right.Substring(right.LastIndexOf("_") + 1);
					}
				}
				rightsFunction.MaxPossibleRight = maxPossibleRight;
				rightsFunction.SetMaxPossibleRight();
				AvaiableRightsList.Add(rightsFunction);
			}

			// define size of form, depending from actual size of available rights
			for(int i = 0; i < AvaiableRightsList.Count; i++){
				RightsFunction rightsFunction = AvaiableRightsList[i];
				// Row i sits at y = i * 23 + 60, below the header labels, e.g. the fifth row (i =
				// 4) at 152.
				rightsFunction.FunctionGroupBox.Location = new Point(10, i * 23 + 60);
				Controls.Add(rightsFunction.FunctionGroupBox);
			}

			// main dialog window is dynamically size
			Size = new Size(Size.Width, (AvaiableRightsList.Count * 23) + 150);

			// dynamically control position for OK button and cancel button
			OKButton.Location = new Point(69, Size.Height - 70);

			DismissButton.Location = new Point(431, Size.Height - 70);
			if(WebweaverConfigurationClass.osVersion == "MacOS"){
				DismissButton.Location = new Point(530, Size.Height - 70);
			}

			// set actual rights
			foreach(string actualRight in ActualUser.BaseRights){
				// An entry without a write or admin suffix keeps an empty active right and is
				// matched to its row by its full string.
				string actualActiveRight = string.Empty;
				string functionName = actualRight;
				if(actualRight.Contains("_")){
					if(actualRight.Substring(actualRight.LastIndexOf("_")).Contains("write") || actualRight.Substring(actualRight.LastIndexOf("_")).Contains("admin")){
						actualActiveRight = actualRight.Substring(actualRight.LastIndexOf("_") + 1);
						functionName = actualRight.Substring(0, actualRight.LastIndexOf("_"));
					}
				}

				// set actual active right for every member right
				// from this server value (which includes actual value, which can be only a part from max value)
				foreach(RightsFunction rightsFunction in AvaiableRightsList){
					if(rightsFunction.FunctionName == functionName){
						rightsFunction.ActualSelectedRight = actualActiveRight;
						rightsFunction.SetActualRight(true);
					}
				}
			}

			// set all deactivated right to the form
			foreach(RightsFunction rightsFunction in AvaiableRightsList){
				rightsFunction.SetDeactivatedRight();
			}
		}

		/// <summary>
		/// Setting base rights to form
		/// For changing the same base rights of more users / institutions 
		/// </summary>
		/// <param name="webweaverUsersList">Webweaver user for getting base rights</param>
		public void SetBaseRights(List<WebweaverUser> webweaverUsersList){
			// Throws ArgumentOutOfRangeException on an empty list. Only the first user's role
			// decides which rows appear, and the other users' roles are not looked at.
			ActualUser = webweaverUsersList[0];
			if(ActualUser.RoleNumber == 16 && !ActualUser.Login.Contains(WebweaverResources.GetString("Admin.NewImportUsersNameInRightsDialog.Text"))){ // Admin of Institution
				IsInstituiton = true;
			}
			Text = WebweaverResources.GetString("Admin.NewMemberRightsForm.TitleBaseRightsSeveralUsers");

			// get all rights for this type of user
			List<string> baseRightsList = new List<string>();

			foreach(MaxBaseRightsEntry maxBaseRightsEntry in WebweaverUser.MaxBaseRightsList){
				if(maxBaseRightsEntry.type == ActualUser.RoleNumber){
					baseRightsList = new List<string>(maxBaseRightsEntry.MaxBaseRightsList);
				}
			}

			// create available rights objects
			// fill them with base rights
			AvaiableRightsList = new List<RightsFunction>();
			foreach(string right in baseRightsList){
				RightsFunction rightsFunction = new RightsFunction(true);
				if(!right.Contains("_")){
					rightsFunction.FunctionName = right;
				}else{
					if(right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin")){
						rightsFunction.FunctionName = right.Substring(0, right.LastIndexOf("_"));
					}else{
						rightsFunction.FunctionName = right;
					}
				}
				rightsFunction.FunctionLabel.Text = rightsFunction.FunctionName;
				rightsFunction.FunctionGroupBox.Visible = true;
				rightsFunction.SetCorrectLabel();
				string maxPossibleRight = string.Empty;
				if(right.Contains("_")){
					if(right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin")){
						maxPossibleRight = right.Substring(right.LastIndexOf("_") + 1);
					}
				}
				rightsFunction.MaxPossibleRight = maxPossibleRight;
				rightsFunction.SetMaxPossibleRight();
				AvaiableRightsList.Add(rightsFunction);
			}

			// define size of form, depending from actual size of available rights
			foreach(RightsFunction rightsFunction in AvaiableRightsList){
				// IndexOf yields the row index here because each object was added to the list
				// once.
				rightsFunction.FunctionGroupBox.Location = new Point(10, AvaiableRightsList.IndexOf(rightsFunction) * 23 + 60);
				Controls.Add(rightsFunction.FunctionGroupBox);
			}

			// main dialog window is dynamically size
			Size = new Size(Size.Width, (AvaiableRightsList.Count * 23) + 150);

			// dynamically control position for OK button and cancel button
			OKButton.Location = new Point(69, Size.Height - 70);

			DismissButton.Location = new Point(431, Size.Height - 70);
			if(WebweaverConfigurationClass.osVersion == "MacOS"){
				DismissButton.Location = new Point(530, Size.Height - 70);
			}

			// set actual rights
			// need only for first elem in activated list, cause in this case there will be a different second part in dialog
			foreach(string actualRight in ActualUser.BaseRights){
				string actualActiveRight = string.Empty;
				string functionName = actualRight;
				if(actualRight.Contains("_")){
					if(actualRight.Substring(actualRight.LastIndexOf("_")).Contains("write") || actualRight.Substring(actualRight.LastIndexOf("_")).Contains("admin")){
						actualActiveRight = actualRight.Substring(actualRight.LastIndexOf("_") + 1);
						functionName = actualRight.Substring(0, actualRight.LastIndexOf("_"));
					}
				}

				// set actual active right for every member right
				// from this server value (which includes actual value, which can be only a part from max value)
				foreach(RightsFunction rightsFunction in AvaiableRightsList){
					if(rightsFunction.FunctionName == functionName){
						// Only the stored value is set here. Unlike the single-user overload,
						// SetActualRight is not called.
						rightsFunction.ActualSelectedRight = actualActiveRight;
					}
				}
			}

			// second part of method is only useful for this method
			// so that real other results will appear at the dialog and that it will be bigger and other human interface will appear

			// define size of form, depending from actual size of available rights
			Size = new Size(Size.Width + 106, (AvaiableRightsList.Count * 23) + 150);
			// dynamically control position for OK button and cancel button
			OKButton.Location = new Point(69, Size.Height - 70);
			DismissButton.Location = new Point(484, Size.Height - 70);

			NoChangeLabel.Visible = true;
			// Location of labels
			DeactivateLabel.Location = new Point(DeactivateLabel.Location.X + 115, DeactivateLabel.Location.Y);
			ActivateLabel.Location = new Point(ActivateLabel.Location.X + 110, ActivateLabel.Location.Y);
			WriteLabel.Location = new Point(WriteLabel.Location.X + 110, WriteLabel.Location.Y);
			AdminLabel.Location = new Point(AdminLabel.Location.X + 110, AdminLabel.Location.Y);
		}

		/// <summary>
		/// Setting member rights to form
		/// </summary>
		/// <param name="webweaverUser">Webweaver user for getting member rights</param>
		/// <param name="relatedUser">Related webweaver user for getting base rights</param>
		public void SetMemberRights(WebweaverUser webweaverUser, WebweaverUser relatedUser){
			Text = WebweaverResources.GetString("Admin.NewMemberRightsForm.TitleMemberRights");
			Text = Text.Replace("%1", webweaverUser.Login);

			RelatedToLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.RelatedToLabel.Text");
			RelatedToLabel.Text = RelatedToLabel.Text.Replace("%1", relatedUser.Login);
			RelatedToLabel.Visible = true;

			// get all rights for this type of user
			List<string> baseRightsList = new List<string>();

			foreach(MaxBaseRightsEntry maxBaseRightsEntry in WebweaverUser.MaxBaseRightsList){
				if(maxBaseRightsEntry.type == relatedUser.RoleNumber){
					baseRightsList = new List<string>(maxBaseRightsEntry.MaxBaseRightsList);
				}
			}

			// create available rights objects
			// fill them with base rights
			AvaiableRightsList = new List<RightsFunction>();
			foreach(string right in baseRightsList){
				RightsFunction rightsFunction = new RightsFunction();
				if(!right.Contains("_")){
					rightsFunction.FunctionName = right;
				}else{
					if(right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin")){
						rightsFunction.FunctionName = right.Substring(0, right.LastIndexOf("_"));
					}else{
						rightsFunction.FunctionName = right;
					}
				}
				rightsFunction.FunctionLabel.Text = rightsFunction.FunctionName;
				rightsFunction.FunctionGroupBox.Visible = true;
				rightsFunction.SetCorrectLabel();
				string maxPossibleRight = string.Empty;
				if(right.Contains("_")){
					if(right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin")){
						maxPossibleRight = right.Substring(right.LastIndexOf("_") + 1);
					}
				}
				rightsFunction.MaxPossibleRight = maxPossibleRight;
				rightsFunction.SetMaxPossibleRight();
				// The raw entry is compared, so only the exact string "admin_admin" is left out,
				// and only when the edited member is the logged-in account. The skipped row also
				// lowers the row count used for the layout below.
				if(right != "admin_admin" || webweaverUser.Login != PriveTix.ConfigurationClass.WebweaverConfiguration.username){
					// user cannot change his own admin rights
					AvaiableRightsList.Add(rightsFunction);
				}
			}

			// loop for setting names of available rights
			foreach(string relatedRight in relatedUser.BaseRights){
				string functionName = string.Empty;
				string relatedActiveRight = string.Empty;
				if(!relatedRight.Contains("_")){
					functionName = relatedRight;
				}else{
					if(relatedRight.Substring(relatedRight.LastIndexOf("_")).Contains("write") || relatedRight.Substring(relatedRight.LastIndexOf("_")).Contains("admin")){
						functionName = relatedRight.Substring(0, relatedRight.LastIndexOf("_"));
					}else{
						functionName = relatedRight;
					}
				}

				// Unlike the function name, an entry without a write or admin suffix passes its
				// whole string as the related right, so "chat" yields "chat" and not an empty
				// string.
				if(!relatedRight.Contains("_")){
					relatedActiveRight = relatedRight;
				}else{
					if(relatedRight.Substring(relatedRight.LastIndexOf("_")).Contains("write") || relatedRight.Substring(relatedRight.LastIndexOf("_")).Contains("admin")){
						relatedActiveRight = relatedRight.Substring(relatedRight.LastIndexOf("_") + 1);
					}else{
						relatedActiveRight = relatedRight;
					}
				}

				// set actual active right for every member right
				// from this server value (which includes actual value, which can be only a part from max value)
				foreach(RightsFunction rightsFunction in AvaiableRightsList){
					if(rightsFunction.FunctionName == functionName){
						rightsFunction.SetDeactivatedRadioButtons(relatedActiveRight);
					}
				}
			}

			// set all deactivated right to the form
			foreach(RightsFunction rightsFunction in AvaiableRightsList){
				rightsFunction.SetDeactivatedRightsRadioButtons();
			}

			// loop for setting actual member rights values in form
			foreach(string memberRight in webweaverUser.MemberRights){
				string actualActiveRight = string.Empty;
				string functionName = string.Empty;
				// Here the suffix is taken after the underscore. If it contains neither admin nor
				// write, the whole entry stays the name and the active right is reset to empty.
				// For example, "forum_admin" gives forum with admin, and "file_upload" gives
				// file_upload with no active right.
				if(memberRight.Contains("_")){
					actualActiveRight = memberRight.Substring(memberRight.LastIndexOf("_") + 1);
					if(actualActiveRight.Contains("admin") || actualActiveRight.Contains("write")){
						functionName = memberRight.Substring(0, memberRight.LastIndexOf("_"));
					}else{
						functionName = memberRight;
						actualActiveRight = string.Empty;
					}
				}else{
					functionName = memberRight;
				}

				// set actual active right for every member right
				// from this server value (which includes actual value, which can be only a part from max value)
				foreach(RightsFunction rightsFunction in AvaiableRightsList){
					if(rightsFunction.FunctionName == functionName){
						rightsFunction.ActualSelectedRight = actualActiveRight;
						rightsFunction.SetActualRight(false);
					}
				}
			}

			// set all deactivated right to the form
			foreach(RightsFunction rightsFunction in AvaiableRightsList){
				rightsFunction.SetDeactivatedRight();
			}

			// define size of form, depending from actual size of available rights
			for(int i = 0; i < AvaiableRightsList.Count; i++){
				RightsFunction rightsFunction = AvaiableRightsList[i];
				rightsFunction.FunctionGroupBox.Location = new Point(10, i * 23 + 60);
				Controls.Add(rightsFunction.FunctionGroupBox);
			}

			// main dialog window is dynamically size
			Size = new Size(Size.Width, (AvaiableRightsList.Count * 23) + 150);

			// dynamically control position for OK button and cancel button
			OKButton.Location = new Point(69, Size.Height - 70);

			DismissButton.Location = new Point(431, Size.Height - 70);
			if(WebweaverConfigurationClass.osVersion == "MacOS"){
				DismissButton.Location = new Point(530, Size.Height - 70);
			}

			// for individual users these are no rights for the related parent user available
			if(relatedUser.BaseRights.Count == 0){
				RelatedToLabel.Text = RelatedToLabel.Text + " " + WebweaverResources.GetString("Admin.MemberRightsForm.RelatedToUserNotAvaiable.Text");
				ActivateLabel.Text = string.Empty;
				DeactivateLabel.Text = string.Empty;
				WriteLabel.Text = string.Empty;
				AdminLabel.Text = string.Empty;
				DismissButton.Visible = false;
				Size = new Size(300, 150);
				OKButton.Location = new Point(110, Size.Height - 70);

			}
		}

		/// <summary>
		/// Setting member rights to form
		/// </summary>
		/// <param name="actualUsersList">Webweaver users for getting member rights</param>
		/// <param name="relatedUser">Related webweaver user for getting base rights</param>
		public void SetMemberRights(List<WebweaverUser> actualUsersList, WebweaverUser relatedUser){
			Text = WebweaverResources.GetString("Admin.NewMemberRightsForm.TitleMemberRightsSeveralUsers");
			RelatedToLabel.Text = WebweaverResources.GetString("Admin.MemberRightsForm.RelatedToLabel.Text");
			RelatedToLabel.Text = RelatedToLabel.Text.Replace("%1", relatedUser.Login);
			RelatedToLabel.Visible = true;

			// get all rights for this type of user
			List<string> baseRightsList = new List<string>();

			foreach(MaxBaseRightsEntry maxBaseRightsEntry in WebweaverUser.MaxBaseRightsList){
				if(maxBaseRightsEntry.type == relatedUser.RoleNumber){
					baseRightsList = new List<string>(maxBaseRightsEntry.MaxBaseRightsList);
				}
			}

			// create available rights objects
			// fill them with base rights
			AvaiableRightsList = new List<RightsFunction>();
			foreach(string right in baseRightsList){
				RightsFunction rightsFunction = new RightsFunction(true);
				if(!right.Contains("_")){
					rightsFunction.FunctionName = right;
				}else{
					if(right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin")){
						rightsFunction.FunctionName = right.Substring(0, right.LastIndexOf("_"));
					}else{
						rightsFunction.FunctionName = right;
					}
				}
				rightsFunction.FunctionLabel.Text = rightsFunction.FunctionName;
				rightsFunction.FunctionGroupBox.Visible = true;
				rightsFunction.SetCorrectLabel();
				string maxPossibleRight = string.Empty;
				if(right.Contains("_")){
					if(right.Substring(right.LastIndexOf("_")).Contains("write") || right.Substring(right.LastIndexOf("_")).Contains("admin")){
						maxPossibleRight = right.Substring(right.LastIndexOf("_") + 1);
					}
				}
				rightsFunction.MaxPossibleRight = maxPossibleRight;
				rightsFunction.SetMaxPossibleRight();
				AvaiableRightsList.Add(rightsFunction);
			}

			// loop for setting names of available rights
			foreach(string relatedRight in relatedUser.BaseRights){
				string functionName = string.Empty;
				string relatedActiveRight = string.Empty;
				if(!relatedRight.Contains("_")){
					functionName = relatedRight;
				}else{
					if(relatedRight.Substring(relatedRight.LastIndexOf("_")).Contains("write") || relatedRight.Substring(relatedRight.LastIndexOf("_")).Contains("admin")){
						functionName = relatedRight.Substring(0, relatedRight.LastIndexOf("_"));
					}else{
						functionName = relatedRight;
					}
				}

				if(!relatedRight.Contains("_")){
					relatedActiveRight = relatedRight;
				}else{
					if(relatedRight.Substring(relatedRight.LastIndexOf("_")).Contains("write") || relatedRight.Substring(relatedRight.LastIndexOf("_")).Contains("admin")){
						relatedActiveRight = relatedRight.Substring(relatedRight.LastIndexOf("_") + 1);
					}else{
						relatedActiveRight = relatedRight;
					}
				}

				// set actual active right for every member right
				// from this server value (which includes actual value, which can be only a part from max value)
				foreach(RightsFunction rightsFunction in AvaiableRightsList){
					if(rightsFunction.FunctionName == functionName){
						rightsFunction.SetDeactivatedRadioButtons(relatedActiveRight);
					}
				}
			}

			// set all deactivated right to the form
			foreach(RightsFunction rightsFunction in AvaiableRightsList){
				rightsFunction.SetDeactivatedRightsRadioButtons();
			}

			// need only for first elem in activated list, cause in this case there will be a different second part in dialog
			WebweaverUser webweaverUser = actualUsersList[0];
			// loop for setting actual member rights values in form
			foreach(string memberRight in webweaverUser.MemberRights){
				string actualActiveRight = string.Empty;
				string functionName = string.Empty;
				if(memberRight.Contains("_")){
					actualActiveRight = memberRight.Substring(memberRight.LastIndexOf("_") + 1);
					if(actualActiveRight.Contains("admin") || actualActiveRight.Contains("write")){
						functionName = memberRight.Substring(0, memberRight.LastIndexOf("_"));
					}else{
						functionName = memberRight;
						actualActiveRight = string.Empty;
					}
				}else{
					functionName = memberRight;
				}

				// set actual active right for every member right
				// from this server value (which includes actual value, which can be only a part from max value)
				foreach(RightsFunction rightsFunction in AvaiableRightsList){
					if(rightsFunction.FunctionName == functionName){
						rightsFunction.ActualSelectedRight = actualActiveRight;
					}
				}
			}

			// define size of form, depending from actual size of available rights
			for(int i = 0; i < AvaiableRightsList.Count; i++){
				RightsFunction rightsFunction = AvaiableRightsList[i];
				rightsFunction.FunctionGroupBox.Location = new Point(10, i * 23 + 60);
				Controls.Add(rightsFunction.FunctionGroupBox);
			}

			// main dialog window is dynamically size
			Size = new Size(Size.Width + 106, (AvaiableRightsList.Count * 23) + 150);

			// dynamically control position for OK button and cancel button
			OKButton.Location = new Point(69, Size.Height - 70);

			DismissButton.Location = new Point(484, Size.Height - 70);
			if(WebweaverConfigurationClass.osVersion == "MacOS"){
				DismissButton.Location = new Point(530, Size.Height - 70);
			}

			NoChangeLabel.Visible = true;
			// Location of labels
			DeactivateLabel.Location = new Point(DeactivateLabel.Location.X + 115, DeactivateLabel.Location.Y);
			ActivateLabel.Location = new Point(ActivateLabel.Location.X + 110, ActivateLabel.Location.Y);
			WriteLabel.Location = new Point(WriteLabel.Location.X + 110, WriteLabel.Location.Y);
			AdminLabel.Location = new Point(AdminLabel.Location.X + 110, AdminLabel.Location.Y);


			// for individual users these are no rights for the related parent user available
			if(relatedUser.BaseRights.Count == 0){
				RelatedToLabel.Text = RelatedToLabel.Text + " " + WebweaverResources.GetString("Admin.MemberRightsForm.RelatedToUserNotAvaiable.Text");
				ActivateLabel.Text = string.Empty;
				DeactivateLabel.Text = string.Empty;
				WriteLabel.Text = string.Empty;
				AdminLabel.Text = string.Empty;
				DismissButton.Visible = false;
				Size = new Size(300, 150);
				OKButton.Location = new Point(110, Size.Height - 70);
			}
		}
		#endregion

		#region MemberRights dialog handling methods


		/// <summary>
		/// Cancel also clears the static institution flag. The button is the form's CancelButton,
		/// so Escape runs this handler too.
		/// </summary>
		private void DismissButtonClick(object sender, System.EventArgs e)
		{
			IsInstituiton = false;
			DialogResult = DialogResult.Cancel;
			Hide();
			Application.DoEvents();
		}


		private void OKButtonClick(object sender, System.EventArgs e)
		{
			bool adminInstitutionDeactivated = false;
			int kindOfAllRights = 0;
			// With no rows there is nothing to check. The dialog closes with OK and NewSetRights
			// keeps its current content.
			if(AvaiableRightsList.Count == 0){
				DialogResult = DialogResult.OK;
				Hide();
				Application.DoEvents();
				return;
			}
			// rights of a previous, rejected attempt must not remain in the result
			NewSetRights.Clear();
			// A row adds at most one entry: the bare name for active, or the name plus "_write",
			// "_admin" or "_nochange". A deactivated row adds nothing and is only counted.
			for(int i = 0; i < AvaiableRightsList.Count; i++){
				RightsFunction rightsFunction = AvaiableRightsList[i];
				if(rightsFunction.FunctionActiveRadioButton.Checked){
					NewSetRights.Add(rightsFunction.FunctionName);
				}
				if(rightsFunction.FunctionWriteRadioButton.Checked){
					NewSetRights.Add(rightsFunction.FunctionName + "_write");
				}
				if(rightsFunction.FunctionAdminRadioButton.Checked){
					NewSetRights.Add(rightsFunction.FunctionName + "_admin");
				}
				if(rightsFunction.FunctionDeactivatedRadioButton.Checked){
					if(rightsFunction.FunctionName == "admin" && IsInstituiton){
						adminInstitutionDeactivated = true;
					}
					kindOfAllRights ++;
				}
				// Any exception while reading the no-change button is swallowed, so such a row
				// simply contributes no "_nochange" entry.
				try{
					if(rightsFunction.FunctionNoChangeRadioButton.Checked){
						NewSetRights.Add(rightsFunction.FunctionName + "_nochange");
					}
				}catch(Exception){}
			}
			// Refused when every row is deactivated, e.g. 4 rows all off gives 4 == 4. Rows set to
			// no change are not counted, so they let the check pass. DialogResult.None keeps the
			// modal dialog open for another try.
			if(kindOfAllRights == AvaiableRightsList.Count){
				MessageBox.Show(WebweaverResources.GetString("Admin.MemberRightsForm.NotAllRightsCanBeDeactivated.Text"), WebweaverResources.GetString("Admin.MemberRightsForm.NotAllRightsCanBeDeactivated.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				DialogResult = DialogResult.None;
				return;
			}
			// The dialog stays open whenever the institution's admin row is off. The message is
			// shown only when the title lacks the import-users name; otherwise the refusal is
			// silent.
			if(adminInstitutionDeactivated){
				if(!Text.Contains(WebweaverResources.GetString("Admin.NewImportUsersNameInRightsDialog.Text"))){ // base rights have been changed - not from own institution
					MessageBox.Show(WebweaverResources.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Text"), WebweaverResources.GetString("Admin.MemberRightsForm.AdminBaseRightChangeWarningInInstitution.Title"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				DialogResult = DialogResult.None;
				return;
			}
			// Cleared before closing so the static flag does not apply to the next dialog.
			IsInstituiton = false;
			DialogResult = DialogResult.OK;
			// Hide leaves the form undisposed, so the caller can still read NewSetRights after the
			// dialog returns.
			Hide();
			Application.DoEvents();
		}
		#endregion

		#region MemberRights Windows Forms Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.FunctionGroupBox = new System.Windows.Forms.GroupBox();
			this.FunctionLabel = new System.Windows.Forms.Label();
			this.FunctionAdminRadioButton = new System.Windows.Forms.RadioButton();
			this.FunctionWriteRadioButton = new System.Windows.Forms.RadioButton();
			this.FunctionActiveRadioButton = new System.Windows.Forms.RadioButton();
			this.FunctionDeactivatedRadioButton = new System.Windows.Forms.RadioButton();
			this.DismissButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.DeactivateLabel = new System.Windows.Forms.Label();
			this.ActivateLabel = new System.Windows.Forms.Label();
			this.WriteLabel = new System.Windows.Forms.Label();
			this.AdminLabel = new System.Windows.Forms.Label();
			this.RelatedToLabel = new System.Windows.Forms.Label();
			this.NoChangeLabel = new System.Windows.Forms.Label();
			this.FunctionGroupBox.SuspendLayout();
			this.SuspendLayout();
			
			// FunctionGroupBox
			this.FunctionGroupBox.Controls.Add(this.FunctionLabel);
			this.FunctionGroupBox.Controls.Add(this.FunctionAdminRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionWriteRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionActiveRadioButton);
			this.FunctionGroupBox.Controls.Add(this.FunctionDeactivatedRadioButton);
			this.FunctionGroupBox.Location = new System.Drawing.Point(12, 12);
			this.FunctionGroupBox.Name = "FunctionGroupBox";
			this.FunctionGroupBox.Size = new System.Drawing.Size(569, 34);
			this.FunctionGroupBox.TabIndex = 0;
			this.FunctionGroupBox.TabStop = false;
			this.FunctionGroupBox.Visible = false;
			
			// FunctionLabel
			this.FunctionLabel.Location = new System.Drawing.Point(6, 7);
			this.FunctionLabel.Name = "FunctionLabel";
			this.FunctionLabel.Size = new System.Drawing.Size(121, 23);
			this.FunctionLabel.TabIndex = 4;
			this.FunctionLabel.Text = "label1";
			this.FunctionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			
			// FunctionAdminRadioButton
			this.FunctionAdminRadioButton.Location = new System.Drawing.Point(451, 9);
			this.FunctionAdminRadioButton.Name = "FunctionAdminRadioButton";
			this.FunctionAdminRadioButton.Size = new System.Drawing.Size(100, 21);
			this.FunctionAdminRadioButton.TabIndex = 3;
			this.FunctionAdminRadioButton.TabStop = true;
			this.FunctionAdminRadioButton.Text = "Admin";
			this.FunctionAdminRadioButton.UseVisualStyleBackColor = true;
			
			// FunctionWriteRadioButton
			this.FunctionWriteRadioButton.Location = new System.Drawing.Point(239, 9);
			this.FunctionWriteRadioButton.Name = "FunctionWriteRadioButton";
			this.FunctionWriteRadioButton.Size = new System.Drawing.Size(100, 21);
			this.FunctionWriteRadioButton.TabIndex = 2;
			this.FunctionWriteRadioButton.TabStop = true;
			this.FunctionWriteRadioButton.Text = "Schreiben";
			this.FunctionWriteRadioButton.UseVisualStyleBackColor = true;
			
			// FunctionActiveRadioButton
			this.FunctionActiveRadioButton.Location = new System.Drawing.Point(345, 9);
			this.FunctionActiveRadioButton.Name = "FunctionActiveRadioButton";
			this.FunctionActiveRadioButton.Size = new System.Drawing.Size(100, 21);
			this.FunctionActiveRadioButton.TabIndex = 1;
			this.FunctionActiveRadioButton.TabStop = true;
			this.FunctionActiveRadioButton.Text = "Aktiv";
			this.FunctionActiveRadioButton.UseVisualStyleBackColor = true;
			
			// FunctionDeactivatedRadioButton
			this.FunctionDeactivatedRadioButton.Location = new System.Drawing.Point(133, 9);
			this.FunctionDeactivatedRadioButton.Name = "FunctionDeactivatedRadioButton";
			this.FunctionDeactivatedRadioButton.Size = new System.Drawing.Size(100, 21);
			this.FunctionDeactivatedRadioButton.TabIndex = 0;
			this.FunctionDeactivatedRadioButton.TabStop = true;
			this.FunctionDeactivatedRadioButton.Text = "Deaktiviert";
			this.FunctionDeactivatedRadioButton.UseVisualStyleBackColor = true;
			
			// DismissButton
			this.DismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.DismissButton.Location = new System.Drawing.Point(488, 344);
			this.DismissButton.Name = "DismissButton";
			this.DismissButton.Size = new System.Drawing.Size(75, 23);
			this.DismissButton.TabIndex = 2;
			this.DismissButton.Text = "Abbrechen";
			this.DismissButton.UseVisualStyleBackColor = true;
			this.DismissButton.Click += new System.EventHandler(this.DismissButtonClick);
			
			// OKButton
			this.OKButton.Location = new System.Drawing.Point(69, 344);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
			
			// DeactivateLabel
			this.DeactivateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DeactivateLabel.Location = new System.Drawing.Point(149, 35);
			this.DeactivateLabel.Name = "DeactivateLabel";
			this.DeactivateLabel.Size = new System.Drawing.Size(100, 23);
			this.DeactivateLabel.TabIndex = 3;
			this.DeactivateLabel.Text = "Deaktiviert";
			this.DeactivateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			// ActivateLabel
			this.ActivateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ActivateLabel.Location = new System.Drawing.Point(255, 35);
			this.ActivateLabel.Name = "ActivateLabel";
			this.ActivateLabel.Size = new System.Drawing.Size(100, 23);
			this.ActivateLabel.TabIndex = 4;
			this.ActivateLabel.Text = "Aktiviert";
			this.ActivateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			// WriteLabel
			this.WriteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WriteLabel.Location = new System.Drawing.Point(361, 35);
			this.WriteLabel.Name = "WriteLabel";
			this.WriteLabel.Size = new System.Drawing.Size(100, 23);
			this.WriteLabel.TabIndex = 5;
			this.WriteLabel.Text = "Schreiben";
			this.WriteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			// AdminLabel
			this.AdminLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AdminLabel.Location = new System.Drawing.Point(465, 35);
			this.AdminLabel.Name = "AdminLabel";
			this.AdminLabel.Size = new System.Drawing.Size(100, 23);
			this.AdminLabel.TabIndex = 6;
			this.AdminLabel.Text = "Administration";
			this.AdminLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			
			// RelatedToLabel
			this.RelatedToLabel.Location = new System.Drawing.Point(31, 9);
			this.RelatedToLabel.Name = "RelatedToLabel";
			this.RelatedToLabel.Size = new System.Drawing.Size(503, 23);
			this.RelatedToLabel.TabIndex = 7;
			this.RelatedToLabel.Text = "Bezogen auf";
			this.RelatedToLabel.Visible = false;
			
			// NoChangeLabel
			this.NoChangeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NoChangeLabel.Location = new System.Drawing.Point(160, 35);
			this.NoChangeLabel.Name = "NoChangeLabel";
			this.NoChangeLabel.Size = new System.Drawing.Size(100, 23);
			this.NoChangeLabel.TabIndex = 8;
			this.NoChangeLabel.Text = "Unverändert";
			this.NoChangeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.NoChangeLabel.Visible = false;
			
			// MemberRightsForm
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.DismissButton;
			this.ClientSize = new System.Drawing.Size(638, 400);
			this.Controls.Add(this.NoChangeLabel);
			this.Controls.Add(this.RelatedToLabel);
			this.Controls.Add(this.AdminLabel);
			this.Controls.Add(this.WriteLabel);
			this.Controls.Add(this.ActivateLabel);
			this.Controls.Add(this.DeactivateLabel);
			this.Controls.Add(this.DismissButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MemberRightsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mitgliederrechte";
			this.FunctionGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
