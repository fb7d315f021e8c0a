using System;
using System.Windows.Forms;
using MideTec;

namespace Panel
{
	/// <summary>
	/// Tree node of one folder; Name holds the folder id, FolderLogin the login of its panel.
	/// </summary>
	public class FolderTreeNode : TreeNode
	{
		public String FolderId;
		public String FolderLogin;

		public FolderTreeNode()
		{

		}

		public FolderTreeNode(FolderData Folder)
		{
			FolderId = Folder.FolderInformation.Id;
			Text = Folder.FolderName;
			ToolTipText = StringHandler.ReplaceNewline(Folder.FolderInformation.Description, Environment.NewLine);
			Name = FolderId;
			FolderLogin = Folder.FolderInformation.Login;
		}

		/// <summary>
		/// Root node of a panel: Name is the login, which stands for the panel's root folder.
		/// </summary>
		public FolderTreeNode(String FolderLogin, String FolderName, String FolderDescription)
		{
			FolderId = "";
			Text = FolderName;
			ToolTipText = StringHandler.ReplaceNewline(FolderDescription, Environment.NewLine);
			Name = FolderLogin;
			this.FolderLogin = FolderLogin;
		}
	}
}
