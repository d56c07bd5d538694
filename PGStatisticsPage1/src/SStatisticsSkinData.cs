/*
 * Per-round task and error counts are collected into a list that is passed to
 * AStatisticsSkin.DataRefresh.
 */
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;
using PGLocalizationConstManager1;
using System;
using System.Collections.Generic;
#pragma warning disable 169, 108

namespace PGStatisticsPage1
{
    // Round data.
    public class SStatisticsRoundSkinData
    {
        public Int32 Position;
        /// <summary>
        /// Counts are 64-bit, while Position is 32-bit.
        /// </summary>
        public Int64 TasksCount, GrammaticErrorsCount, WordErrorsCount;

        public SStatisticsRoundSkinData()
        {
            // Do nothing.
        }   
    }

    // Data.
    public class SStatisticsSkinData
    {
        public List<SStatisticsRoundSkinData> Rounds;

        public SStatisticsSkinData()
        {
            // Created here, so a new instance never has a null list; an empty list means no
            // rounds.
            Rounds = new List<SStatisticsRoundSkinData>();
        }
    }
}
