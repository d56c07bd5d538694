using AIPortableApplicationService1;
using AIPortableService2;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;
using PGUserDataDecl1;
using System;
using GalroRio;
using System.Runtime.CompilerServices;
#pragma warning disable 169, 108

namespace PGStatisticsPage1
{
    // Statistics page skin.
    public abstract class AStatisticsSkin : CContainer
    {
        // Minimal width getter.
        public abstract Double MinWidthGet();

        // Minimal height getter.
        public abstract Double MinHeightGet(Double iWidth);

        // Data refresh.
        public abstract void DataRefresh(SStatisticsSkinData iData);

        // Constructor.
        protected AStatisticsSkin() : base(new Object[0])
        {
            // Do nothing.
        }
    }
}
