/*
 * Plain result holder with two public flags and no logic; both stay false until a caller sets
 * them.
 */
using AIPortableService2;

using PGContentDataDecl1;
using PGUserDataDecl1;

namespace GarviViaCommonLogicDecl1
{
    #region Common type definition

    public class SAllLessonsAvailableResult
    {
        #region Variables section

        public bool AllLessonsAvailable;

        public bool ListingInformationReceived;

        #endregion Variables section
    }

    #endregion Common type definition
}
