/*
 * Decides whether a client version offered by the server is newer than the configured local one by
 * comparing the dotted numeric parts in order. A local version of 0.0 always counts as outdated.
 * Five-part versions also compare a fifth update number; for other versions the first four parts
 * decide.
 */
using System;


namespace Webweaver
{
	public class WebWeaverUpdateClass
	{
		public WebWeaverUpdateClass()
		{
			
		}
		/// <summary>
		/// Checks if the servers update version number is greater than the local one
		/// </summary>
		/// <param name="NewClientVersion">String containing the new version number (major.minor.subversion.opensource[.updateversion]) </param>
		/// <returns></returns>
		public bool IsUpdateNeeded(string NewClientVersion)
		{
			// A local version of 0.0 asks for an update before any parsing takes place.
			if(Webweaver.MainForm.WebweaverConfiguration.ClientVersion.Equals("0.0"))
			{
                return true;
			}
			
			int LocalMajor = 0;
			int LocalMinor = 0;
			int LocalInd = 0;
            int LocalOpenSource = 0;
            int LocalUpdate = 0;
            int NewMajor = 0;
            int NewMinor = 0;
            int NewInd = 0;
            int NewOpenSource = 0;
            int NewUpdate = 0;
			string[] OldVector = Webweaver.MainForm.WebweaverConfiguration.ClientVersion.Split('.');
			string[] NewVector = NewClientVersion.Split('.');
			
			// Normale Version
            if (NewVector.Length.Equals(5))
            {
                // Both versions need at least four numeric parts in either branch; otherwise the
                // indexing or Convert.ToInt32 throws to the caller.
                LocalMajor = Convert.ToInt32(OldVector[0]);
                LocalMinor = Convert.ToInt32(OldVector[1]);
                LocalInd = Convert.ToInt32(OldVector[2]);
                LocalOpenSource = Convert.ToInt32(OldVector[3]);
                try
                {
                    LocalUpdate = Convert.ToInt32(OldVector[4]);
                }
                catch (Exception)
                {
                        LocalUpdate = 0;
                }
                
                NewMajor = Convert.ToInt32(NewVector[0]);
                NewMinor = Convert.ToInt32(NewVector[1]);
                NewInd = Convert.ToInt32(NewVector[2]);
                NewOpenSource = Convert.ToInt32(NewVector[3]);
                NewUpdate = Convert.ToInt32(NewVector[4]);
            }
            else
            {
                LocalMajor = Convert.ToInt32(OldVector[0]);
                LocalMinor = Convert.ToInt32(OldVector[1]);
                LocalInd = Convert.ToInt32(OldVector[2]);
                LocalOpenSource = Convert.ToInt32(OldVector[3]);

                NewMajor = Convert.ToInt32(NewVector[0]);
                NewMinor = Convert.ToInt32(NewVector[1]);
                NewInd = Convert.ToInt32(NewVector[2]);
                NewOpenSource = Convert.ToInt32(NewVector[3]);
                // In this branch NewUpdate is already 0 and LocalUpdate stays 0, so the update
                // number never decides the result here.
                if (Webweaver.MainForm.WebweaverConfiguration.OSVersion.Equals("Windows"))
                {
                	NewUpdate = 0;
                }
                
            }
			if (NewMajor!=LocalMajor){return NewMajor>LocalMajor;}
			if (NewMinor!=LocalMinor){return NewMinor>LocalMinor;}
			if (NewInd!=LocalInd){return NewInd>LocalInd;}
			if (NewOpenSource!=LocalOpenSource){return NewOpenSource>LocalOpenSource;}
			// A server update number of 0 never triggers an update, even when the local update
			// number is different.
			if(!NewUpdate.Equals(0))
            {
                if(LocalUpdate < NewUpdate)
                {
                	return true;
                }
                else
                {
                	return false;
                }            
            }
            return false;
		}		
	}
}
