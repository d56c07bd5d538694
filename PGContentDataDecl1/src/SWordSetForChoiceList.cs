/*
 * Refers to a word set by ID for a choice list. It also carries a grammatical-error flag, a 64-bit
 * Position, and a minimum count of selected words held as Int32.
 */
using AIPortableService2;

using System;

using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SWordSetForChoiceList
    {
        [DataMember]
        public SGuid WordSetID;
        [DataMember]
        public Boolean IsGrammaticError;

        // tb_pt_word_sets_in_tasks.Position
        [DataMember]
        public Int64 Position;

        // tb_pt_word_sets_in_tasks.MinSelectedWordCount
        [DataMember]
        public Int32 MinSelectedWordCount;
    }
}
