using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using PriveTix;

namespace Quickmessenger
{
	using MideTec;

	/// <summary>QuickMessenger User info class.
	/// </summary>
	public class QuickMessengerUser
	{
		/// <summary>property that returns whether the user is online.
		/// </summary>
		public bool IsOnline { get; set; }

		/// <summary>property that returns	Login
		/// </summary>
		public string Login { get; set; }

		/// <summary>property that returns the real username
		/// </summary>
		public string RealUserName { get; set; }

		/// <summary>property that returns the users miniature image data.
		/// </summary>
		public byte[] MiniatureData { get; set; }

		/// <summary>property that returns the users image
		/// </summary>
		public Image ThumbnailImage { get; set; }

		/// <summary>Gets the user list.</summary>
		public static void GetUserList()
		{
			try
			{
				string[][][] webServiceCallArgument = { DataTypes.SetSession(ConfigurationClass.WebweaverConfiguration.sessionId), DataTypes.SetOptions(string.Empty), DataTypes.SetFocus("messenger", string.Empty), new string[][] { new[] { "method", "get_users" }, new[] { "get_miniatures", "1" } } };

				var webServiceCaller = new WebServiceCaller();
				var response = new HandleWebWeaverWebServiceResponse((Hashtable)webServiceCaller.RequestFunctionFromWebServiceResultObject(webServiceCallArgument));

				if (response.GetParameterBoolFromHashTable("result"))
				{
					// The reply carries the session id to use on the next call, so it is stored
					// before the users are read.
					ConfigurationClass.WebweaverConfiguration.sessionId = (string)response.GetParameterValueFromHashTable("session_id");
					var users = new List<Hashtable>();

					// Any other type for "users" leaves the list empty instead of failing the
					// cast.
					if (response.GetParameterValueFromHashTable("users").GetType() == typeof(ArrayList))
					{
						users = ((ArrayList)response.GetParameterValueFromHashTable("users")).Cast<Hashtable>().ToList();
					}

					// The array is sized from the parsed users before the loop; if the reply has
					// no user array it stays empty, so the published list becomes empty.
					Plugin.PluginClass.SessionInformation.NewRecievedUserList = new QuickMessengerUser[users.Count];

					var listIndex = 0;
					foreach (var user in users)
					{
						var messengerUser = new QuickMessengerUser();
						var login = (string)user["login"];
						if (!string.IsNullOrEmpty(login))
						{
							messengerUser.Login = login;
						}
						else
						{
							// An empty login is stored as null, which keeps the user out of the
							// picture cache in SetImage.
							messengerUser.Login = null;
						}

						messengerUser.IsOnline = user["is_online"].ToString() == "1";
						messengerUser.RealUserName = (string)user["name_hr"];
						try
						{
							var userSessionMiniature = string.Empty;
							var miniature = (Hashtable)user["miniature"];
							if (miniature != null)
							{
								userSessionMiniature = miniature["data"].ToString();
							}
							// A missing miniature becomes an empty string, which decodes to an
							// empty array and so skips caching.
							messengerUser.MiniatureData = Convert.FromBase64String(userSessionMiniature);
							if (messengerUser.Login != null && messengerUser.MiniatureData != null && messengerUser.MiniatureData.Length > 0)
							{
								// ThumbnailImage is still unset here, so an existing entry keeps the
								// old image until SetImage overwrites it below.
								if (!QuickMessengerSessionInformation.HtMiniatures.ContainsKey(messengerUser.ToString()))
								{
									QuickMessengerSessionInformation.HtMiniatures.Add(messengerUser.ToString(), messengerUser.ThumbnailImage);
								}
								else if (messengerUser.ThumbnailImage != null)
								{
									QuickMessengerSessionInformation.HtMiniatures[messengerUser.ToString()] = messengerUser.ThumbnailImage;
								}
							}
						}
						catch (Exception)
						{
						}
						
						// This reuses a cached picture when the reply has no miniature or it
						// failed to decode, keyed by ToString(), so two users with equal name and
						// login share one entry.
						if (QuickMessengerSessionInformation.HtMiniatures.ContainsKey(messengerUser.ToString()))
						{
							messengerUser.ThumbnailImage = QuickMessengerSessionInformation.HtMiniatures[messengerUser.ToString()];
						}

						messengerUser.SetImage();

						Plugin.PluginClass.SessionInformation.NewRecievedUserList[listIndex] = messengerUser;

						listIndex++;
					}
				}

				// This runs even when "result" is false, so the previous NewRecievedUserList is
				// republished unchanged in that case.
				Plugin.PluginClass.SessionInformation.MessengerUserList = Plugin.PluginClass.SessionInformation.NewRecievedUserList;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>Sorts the specified quick messenger user list.
		/// </summary>
		/// <param name="quickMessengerUserList">The quick messenger user list.</param>
		/// <returns></returns>
		public static QuickMessengerUser[] Sort(QuickMessengerUser[] quickMessengerUserList)
		{
			// Normal sort by RealUserName.
			for (var h = 1; h < quickMessengerUserList.Length; h++)
			{
				// Each pass moves the greatest name to the end; with n entries, n-1 passes sort
				// the array in place, ignoring case. A null entry is never compared and stays
				// where it is.
				for (var d = 0; d < quickMessengerUserList.Length - 1; d++)
				{
					if (quickMessengerUserList[d] != null && quickMessengerUserList[d + 1] != null && string.Compare(quickMessengerUserList[d].RealUserName, quickMessengerUserList[d + 1].RealUserName, true) > 0)
					{
						var tmp = quickMessengerUserList[d + 1];
						quickMessengerUserList[d + 1] = quickMessengerUserList[d];
						quickMessengerUserList[d] = tmp;
					}
				}
			}

			return quickMessengerUserList;
		}

		/// <summary>
		/// Sets the image.
		/// </summary>
		public void SetImage()
		{
			// A decoded picture replaces the cached one for this user; without one, the cached
			// picture is kept.
			if (Login != null && MiniatureData != null && MiniatureData.Length > 0)
			{
				ThumbnailImage = Image.FromStream(new MemoryStream(MiniatureData));
				if (QuickMessengerSessionInformation.HtMiniatures.ContainsKey(ToString()))
				{
					QuickMessengerSessionInformation.HtMiniatures[ToString()] = ThumbnailImage;
				}
				else
				{
					QuickMessengerSessionInformation.HtMiniatures.Add(ToString(), ThumbnailImage);
				}
			}
			else
			{
				if (Login != null && QuickMessengerSessionInformation.HtMiniatures.ContainsKey(ToString()))
				{
					ThumbnailImage = QuickMessengerSessionInformation.HtMiniatures[ToString()];
				}
			}
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			// This string is the key of the picture cache, e.g. "Ann Lee (alee)".
			return this.RealUserName + " (" + this.Login + ")";
		}
	}
}
