using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;

namespace XAGraph1
{
	///<summary>
	///Настройки приложения
	///</summary>
	public class SGraphSettings
	{
		/// <summary>
		/// Must name both an assembly and a class, otherwise SettingsApply fails. Its Settings
		/// object is passed unchanged to the loaded manager.
		/// </summary>
		public SDynamicReference SkinManager;
		public List<String> Legend;
		public bool ShowLegend;

		public SGraphSettings()
		{
			// Starts empty rather than null, so a legend can be filled in without creating the
			// list first.
			Legend = new List<string>();
		}
	} //~class SGraphSettings
} //~namespace XAGraph1
