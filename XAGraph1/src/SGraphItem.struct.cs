using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;

namespace XAGraph1
{
	///<summary>
	///Описание графика
	///</summary>
	public class SGraphItem
	{
		/// <summary>
		/// Order of this series among the others; DataRefresh sorts by it ascending before handing
		/// values to the skin.
		/// </summary>
		public Int32 Position;
		public List<Double> Values;

		public SGraphItem()
		{
			Values = new List<Double>();
		}
	} //~class SGraphItem
} //~namespace XAGraph1
