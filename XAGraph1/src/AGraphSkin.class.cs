/*
 * Abstract container for a graph skin: it takes the legend and value series to draw, and reports
 * its minimum width and its minimum and fixed heights for a given width.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;

namespace XAGraph1
{
	///<summary>
	///Скин.
	///</summary>
	public abstract class AGraphSkin: CContainer
	{
		/* Methods */
		public abstract void SettingsApply(bool iShowLegend, List<string> iLegend, List<List<Double> > iValues);

		public abstract Double FixedHeightGet(Double iWidth);

		public abstract Double MinHeightGet(Double iWidth);

		public abstract Double MinWidthGet();

		/* Constructors */
		protected AGraphSkin(): base()
		{
		}
	} //~class AGraphSkin
} //~namespace XAGraph1
