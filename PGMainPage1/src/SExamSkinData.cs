/*
 * Carries an exam item's caption and navigator state to its skin.
 */
using System;
using AIPortableApplicationService1;
using GarviViaCommonLogicDecl1;

namespace PGMainPage1
{
    public class SExamSkinData
    {
        public String Caption;

        public NavigatorItemStatesEnum State;
    }

}
