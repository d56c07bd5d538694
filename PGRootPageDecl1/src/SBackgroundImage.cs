/*
 * Records where a root page's background image is stored and the path to its file.
 */
using AIPortableService2;

namespace PGRootPageDecl1
    {
    public class SBackgroundImage
        {
        public StorageTypesEnum StorageType;
        public string FilePath;
        }
    }
