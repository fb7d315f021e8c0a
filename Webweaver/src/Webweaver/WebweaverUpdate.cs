using System;
using System.Windows.Forms;

namespace Webweaver
{
    /// <summary>
    /// Summary description for WebWeaverUpdate.
    /// </summary>
    public class WebWeaverUpdate
    {
        // --------------------------------------------------------------------
        #region Constructor
        // --------------------------------------------------------------------
        public WebWeaverUpdate()
        {
        }
        #endregion

        // ********************************************************************
        // Public Functions
        // ********************************************************************
        #region Functions ...

        public bool IsUpdateNeeded(string newClientVersion)
        {
            // Falls noch keine Version angegeben wurde, immer updaten!
            if (MideTec.WebweaverConfigurationClass.clientVersion == "0.0")
            {
                // Only the exact string "0.0" takes this path. It has just two parts, so the
                // parsing below would throw an IndexOutOfRangeException on its third part.
                return true;
            }

            // -----------------------------------------------------------------
            int curMajor = 0;
            int newMajor = 0;

            int curMinor = 0;
            int newMinor = 0;

            int curPatch = 0;
            int newPatch = 0;

            int curBuild = 0;
            int newBuild = 0;

            int curAlpha = 0;
            int newAlpha = 0;

            // -----------------------------------------------------------------

            // Pruefung der Versionen:
            // Wir holen uns die einzelnen Versionen der Teilprogramme und checken sie ab
            // Wenn die Version des Clients, oder des Desktop, kleiner ist als auf dem Server dann wird ein Update
            // durchgefuehrt.

            // So z.B. lautet die Version eines Teilprogrammes: 4.0.0.255
            // 4 gibt die Major Version an
            // 0 gibt die Subversion an
            // 0 gibt die Patchversion an
            // 255 gibt die Buildnummer an

            // Alpha Versionen sind mit zusaetzlicher laufender Nummer behaftet zb: 4.0.0.255.0 für die erste Alpha-versionierung

            // -----------------------------------------------------------------
            // Neue version testen:
            string[] splitDataNew = MideTec.WebweaverConfigurationClass.clientVersion.Split('.');
            // Both strings need at least four numeric parts. Fewer parts throw
            // IndexOutOfRangeException, a non-numeric part makes Convert.ToInt32 throw
            // FormatException, and a null argument throws too.
            string[] splitData = newClientVersion.Split('.');

            // The length of the server string alone picks this branch. The local fifth part is
            // optional and read with TryParse, so a missing or non-numeric value leaves curAlpha
            // at 0. The server's fifth part must be numeric.
            if (splitData.Length == 5)
            {
                curMajor = Convert.ToInt32(splitDataNew[0]);
                curMinor = Convert.ToInt32(splitDataNew[1]);
                curPatch = Convert.ToInt32(splitDataNew[2]);
                curBuild = Convert.ToInt32(splitDataNew[3]);
                if (splitDataNew.Length > 4)
                    if (splitDataNew[4] != null)
                        Int32.TryParse(splitDataNew[4], out curAlpha);

                newMajor = Convert.ToInt32(splitData[0]);
                newMinor = Convert.ToInt32(splitData[1]);
                newPatch = Convert.ToInt32(splitData[2]);
                newBuild = Convert.ToInt32(splitData[3]);
                newAlpha = Convert.ToInt32(splitData[4]);
            }
            else
            {
                // With a four-part server string, newAlpha stays 0, so the pre-release check below
                // never asks for an update.
                curMajor = Convert.ToInt32(splitDataNew[0]);
                curMinor = Convert.ToInt32(splitDataNew[1]);
                curPatch = Convert.ToInt32(splitDataNew[2]);
                curBuild = Convert.ToInt32(splitDataNew[3]);

                newMajor = Convert.ToInt32(splitData[0]);
                newMinor = Convert.ToInt32(splitData[1]);
                newPatch = Convert.ToInt32(splitData[2]);
                newBuild = Convert.ToInt32(splitData[3]);
                if (MideTec.WebweaverConfigurationClass.osVersion == "Windows")
                {
                    newAlpha = 0;
                }
            }

            // -----------------------------------------------------------------
            // FALSE:
            // -----------------------------------------------------------------
            // folgende Tests liefern negative Rückgabewerte, d.h. ein update ist nicht noetig
            if (newMajor > curMajor)
            {
                return true;
            }
            else if (newMajor < curMajor)
            {
                return false;
            }
            // -----------------------------------------------------------------
            if (newMinor > curMinor)
            {
                return true;
            }
            else if (newMinor < curMinor)
            {
                return false;
            }
            // -----------------------------------------------------------------
            if (newPatch > curPatch)
            {
                return true;
            }
            else if (newPatch < curPatch)
            {
                return false;
            }
            // -----------------------------------------------------------------
            if (newBuild > curBuild)
            {
                return true;
            }
            else if (newBuild < curBuild)
            {
                return false;
            }
            // -----------------------------------------------------------------
            // TRUE: 
            // -----------------------------------------------------------------
            // Alpha-Versionierung Berechnung
            if (newAlpha != 0)
            {
                // Pre-release numbers count only when the server sends a nonzero one and all four
                // main parts are equal. For example, local 4.0.0.255.0 against server 4.0.0.255.1
                // gives true, while local 4.0.0.255.2 against server 4.0.0.255.1 gives false.
                if (curAlpha < newAlpha)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Equal versions without a server pre-release number never trigger an update. This
            // also covers a local pre-release against a server release with the same four main
            // parts.
            return false;
        }

        #endregion

    }
}
