/*
 * Contract for a list row visual: report its sizes, take item settings and data, and draw a button
 * state together with the selection flag.
 */
using System;
using AIPortableService2;

namespace XAListView1
{
    public abstract class AListItemSkin : CContainer
    {

        public abstract double FixedHeightGet();
        public abstract double MinWidthGet();

        public abstract void SettingsApply(SItemData iSettings);
        public abstract void DataSet(Object iData);
        public abstract void StateSet(ButtonStatesEnum iState, Boolean iIsSelected);
    }
}
