using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Plugin;
using MideTec;

namespace Webweaver
{
    /// <summary>
    /// Loads add-on modules from the Modules folder next to the application and keeps them in
    /// PluginList, which is indexed from 1 by plugin number. AllPluginList keeps the full array, so
    /// ResetPluginList can restore it.
    /// </summary>
    public class PluginClass
    {

        #region Membervariablen

        private string pluginPath;

        #endregion

        #region Properties

        /// <summary>
        /// wie viele Module sind geladen
        /// </summary>
        public int NumberOfPlugins { get; set; }

        public int NumberOfAllPlugins { get; set; }

        /// <summary>
        /// Liste der geladenen Module
        /// </summary>
        public IPlugin[] PluginList { get; set; }

        public IPlugin[] AllPluginList { get; set; }

        #endregion

        #region Konstruktor
        public PluginClass()
        {
            this.pluginPath = string.Empty;
            try
            {
                // The path ends with a separator, so file names such as plugin.FileName can be
                // appended directly when last-write times are compared.
                this.pluginPath = WebweaverConfigurationClass.applicationPath + WebweaverResources.directorySeparator + "Modules" + WebweaverResources.directorySeparator;
                Dictionary<int, IPlugin> listPlugins = new Dictionary<int, IPlugin>();
				List<IPlugin> pluginsWithoutId = new List<IPlugin>();
                int biggestID = 0;
				List<int> existingIDs = new List<int>();
                foreach (string fileName in Directory.GetFiles(this.pluginPath))
                {
                    FileInfo fi = new FileInfo(fileName);
                    // administration.dll is skipped unless the installation is registered. Every
                    // other file goes on to the extension and module-list checks.
                    if (fi.Name.ToLower() != "administration.dll" || WebweaverConfigurationClass.isRegistrated)
                    {
                        // A DLL is loaded only when its exact file name is in
                        // MainDataTypes.modulList. The name comparison here is case-sensitive,
                        // while the extension check is not.
                        if (fi.Extension.ToLower() == ".dll" && MainDataTypes.modulList.Contains(fi.Name))
                        {
                            Assembly testAssembly = Assembly.LoadFile(fi.FullName);
                            // Each module must expose the type Plugin.PluginClass. Assemblies
                            // without it are loaded but ignored and are not counted.
                            Type testType = testAssembly.GetType("Plugin.PluginClass", false);
                            if (testType != null)
                            {
                                // The count rises before the ID is checked. A duplicate ID takes
                                // the count back down in the else branch, so NumberOfPlugins ends
                                // up as the number of distinct modules.
                                NumberOfPlugins++;
                                IPlugin plugin = (IPlugin)Activator.CreateInstance(testType);
                                // A module reporting an ID of zero or less has no fixed slot. It
                                // is placed after all numbered modules.
                                if (plugin.PluginID > 0)
                                {
									if (!existingIDs.Contains(plugin.PluginID))
									{
										// Every module starts as stopped. StartPlugin relies on
										// this flag to decide between starting and stopping.
										plugin.PluginStatus = false;
										listPlugins.Add(plugin.PluginID, plugin);
										existingIDs.Add(plugin.PluginID);
										biggestID = biggestID > plugin.PluginID ? biggestID : plugin.PluginID;
									}
									else
									{
										// When two files report the same ID, the one written most
										// recently wins. Both paths are built from
										// plugin.FileName, so that name must be the module's file
										// name inside the Modules folder.
										if (File.GetLastWriteTime(this.pluginPath + plugin.FileName) > File.GetLastWriteTime(this.pluginPath + listPlugins[plugin.PluginID].FileName))
										{
                                            listPlugins[plugin.PluginID] = plugin;
										}

										NumberOfPlugins--;
									}
                                }
                                else
                                {
                                    pluginsWithoutId.Add(plugin);
                                }
                            }
                        }
                    }
                }

                // The array gets one extra slot because index 0 is never used. It is sized to the
                // larger of the module count and the highest ID. For example, IDs 1, 2 and 5 plus
                // one module without an ID give a count of 4 and a highest ID of 5, so the length
                // is 6.
                this.PluginList = new IPlugin[(NumberOfPlugins > biggestID ? NumberOfPlugins : biggestID) + 1];
                Dictionary<int, IPlugin> sortedList = new Dictionary<int, IPlugin>();
                
                //Alle Plugins, die eine ID haben werden nun in sortierter Reihenfolge zurückgegeben.
                int pluginsWithID = 0;
                foreach (IPlugin plugin in listPlugins.Values)
                {
                    if (plugin.PluginID > 0)
                    {
                        sortedList.Add(plugin.PluginID, plugin);
                        pluginsWithID++;
                    }
                }

                int idx = 1;
                // The loop walks IDs 1 to sortedList.Count and packs the modules into slots 1, 2,
                // 3 and so on. The ID is not used as the slot number. This assumes the IDs run
                // 1..n without gaps: a missing key makes the dictionary indexer throw, and the
                // catch block then leaves NumberOfPlugins at 0.
                for (int i = 1; i <= sortedList.Count; i++)
                {
                    if (sortedList[i] != null)
                    {
                        this.PluginList[idx] = sortedList[i];
                        idx++;
                    }
                }

                //Die Module, die noch keine ID haben werden nun hinten dran gehängt.
                foreach (IPlugin plugin in pluginsWithoutId)
                {
                    this.PluginList[idx] = plugin;
                    idx++;
                }

                // AllPluginList keeps its own copy of the loaded modules, so ResetPluginList can
                // restore the slots it clears in PluginList.
                this.AllPluginList = (IPlugin[])this.PluginList.Clone();
                this.NumberOfAllPlugins = this.NumberOfPlugins;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                // On any failure the visible count is set to zero, but PluginList and
                // AllPluginList may still be unset or only half filled.
                NumberOfPlugins = 0;
            }
        }
        #endregion

        #region Hilfsfunktionen

        /// <summary>
        /// gibt den Namen der Plugin
        /// </summary>
        /// <param name="pluginNumber">nummer des Moduls</param>
        /// <returns>name des Moduls</returns>
        public string GetNameOfPlugin(int pluginNumber)
        {
            string result = string.Empty;
            // Only the upper bound is checked. Numbers start at 1, and a slot inside the bound can
            // still hold null.
            if (pluginNumber <= this.NumberOfPlugins)
            {
                result = this.PluginList[pluginNumber].PluginName;
            }
            return result;
        }

        /// <summary>
        /// gibt die ID des Plugins
        /// </summary>
        /// <param name="pluginNumber">nummer des Moduls</param>
        /// <returns>ID des Moduls</returns>
        public int GetIdOfPlugin(int pluginNumber)
        {
            int result = -1;
            if (pluginNumber <= this.NumberOfPlugins)
            {
                result = this.PluginList[pluginNumber].PluginID;
            }
            return result;
        }

        /// <summary>
        /// liefert das normale Bild des Moduls in der Liste
        /// </summary>
        /// <param name="pluginNumber">nummer des Moduls</param>
        /// <returns>Bild des Moduls</returns>
        public Image GetNormalImageOfPlugin(int pluginNumber)
        {
            Image result = null;
            if (pluginNumber <= this.NumberOfPlugins)
            {
                result = this.PluginList[pluginNumber].PluginImageNormal;
            }
            return result;
        }

        /// <summary>
        /// liefert das mouseover Bild des Moduls in der Liste
        /// </summary>
        /// <param name="pluginNumber">nummer des Moduls</param>
        /// <returns>Bild des Moduls</returns>
        public Image GetHoverImageOfPlugin(int pluginNumber)
        {
            Image result = null;
            if (pluginNumber <= this.NumberOfPlugins)
            {
                result = this.PluginList[pluginNumber].PluginImageHover;
            }
            return result;
        }

        /// <summary>
        /// gibt den Namen der Plugin
        /// </summary>
        /// <param name="pluginId">Plugin-ID des moduls</param>
        /// <returns>name des Moduls</returns>
        public string GetNameOfPluginById(int pluginId)
        {
            string result = string.Empty;
            // Searches every loaded module by its ID instead of its position. Empty slots are
            // skipped, and an unknown ID gives an empty string.
            foreach (IPlugin plugin in AllPluginList)
            {
                if (plugin != null && plugin.PluginID == pluginId)
                {
                    result = plugin.PluginName;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// liefert das normale Bild des Moduls in der Liste
        /// </summary>
        /// <param name="pluginId">Plugin-ID des Moduls</param>
        /// <returns>Bild des Moduls</returns>
        public Image GetNormalImageOfPluginById(int pluginId)
        {
            Image result = null;
            foreach (IPlugin plugin in AllPluginList)
            {
                if (plugin != null && plugin.PluginID == pluginId)
                {
                    result = plugin.PluginImageNormal;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// liefert das mouseover Bild des Moduls in der Liste
        /// </summary>
        /// <param name="pluginId">Plugin-ID des Moduls</param>
        /// <returns>Bild des Moduls</returns>
        public Image GetHoverImageOfPluginById(int pluginId)
        {
            Image result = null;
            foreach (IPlugin plugin in AllPluginList)
            {
                if (plugin != null && plugin.PluginID == pluginId)
                {
                    result = plugin.PluginImageHover;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// startet ein Plugin
        /// </summary>
        /// <param name="pluginNumber">nummer des Plugins</param>
        /// <returns>true = erfolgreich; false = fehler</returns>
        public bool StartPlugin(int pluginNumber)
        {
            bool result;
            if (PriveTix.ConfigurationClass.SingleServerAuthentification.IsInSystem)
            {
                try
                {
                    // HandlePluginEvents runs on every click, before the start or stop.
                    PluginList[pluginNumber].HandlePluginEvents();
                    if (!this.PluginList[pluginNumber].PluginStatus)
                    {
                        this.PluginList[pluginNumber].StartPlugin();
                        this.PluginList[pluginNumber].PluginStatus = true;
                    }
                    else
                    {
                        this.PluginList[pluginNumber].StopPlugin();
                        this.PluginList[pluginNumber].PluginStatus = false;
                    }
                    result = true;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                    result = false;
                }
            }
            else
            {
				// Without a login no module is touched. The user only gets an information message.
				MessageBox.Show(WebweaverResources.GetString("Main.NotLoggedInButClickedModule.Text"), WebweaverResources.GetString("Main.NotLoggedInButClickedModule.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }

            return result;
        }

		/// <summary>
		/// Beendet laufende Plugins und setzt die Pluginliste zurück
		/// </summary>
		public void ResetPluginList()
		{
			try
			{
				// Only running modules are stopped and their slots cleared. Slots are walked from
				// 1 to NumberOfPlugins, and an exception stops the loop early.
				for (int i = 1; i <= NumberOfPlugins; i++)
				{
					if (this.PluginList[i].PluginStatus)
					{
						this.PluginList[i].StopPlugin();
						// The module is stopped and its slot cleared; the restore below brings it
						// back from AllPluginList as a stopped module.
						this.PluginList[i].PluginStatus = false;
						this.PluginList[i] = null;
					}
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
			}
			// The full list and count are restored even when stopping failed.
			this.PluginList = (IPlugin[])this.AllPluginList.Clone();
			this.NumberOfPlugins = NumberOfAllPlugins;
		}
        
        #endregion
    }
}
