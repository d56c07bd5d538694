using AIPortableService2;

using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    /// <summary>
    /// Element of a task; Position orders it within STask.TaskElements.
    /// </summary>
    [DataContract(IsReference = true)]
    public class STaskElement
    {
        [DataMember]
        public SGuid ID;
        [DataMember]
        public Int64 Position;

        [DataMember]
        public TaskElementAlgorithmTypesEnum TaskElementAlgorithmType;

        // WordSetID и WordFormID взаимоисключают друг друга.
        // Если WordSetID == NULL, то мы имеем WordFormID based TaskElement, 
        // если WordFormID == NULL, то WordSet based TaskElement.

        // tb_pt_word_sets_in_tasks.WordSetID
        [DataMember]
        public SGuid WordSetID;
        // tb_pt_word_form_in_lessons_tasks.WordFormInTaskElementID
        [DataMember]
        public SGuid WordFormID;
        
        // tb_pt_word_form_in_lessons_tasks.WordFormInTaskElementViewSuffix
        [DataMember]
        public String TaskElementSuffix;

        /// <summary>
        /// Choice lists for this element, each with its own Position.
        /// </summary>
        [DataMember]
        public List<SWordSetForChoiceList> ChoiceLists;

        public STaskElement()
        {
            ChoiceLists = new List<SWordSetForChoiceList>();
        }
    }
}
