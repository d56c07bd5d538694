/*
 * Holds the caption text that UCBuyControlButtonSkin puts on its label.
 */
namespace PGXamarinCommonSkin1

{

    using System;

    using XAButton1;

    using GalroRio;



    internal class SBuyControlButtonSkinSettings

    {

        public String Caption;

    }

}
