/*
 * Holds the per-provider OAuth addresses and title flag that OAuthMetadataGet fills; fields it
 * does not set stay null.
 */
namespace AIPortableService2
{
    public class SOAuthMetadata
    {
        public SURLInfo StartURL;
        public SURLInfo RedirectURL;
        public SURLInfo EndURL;
        public SURLInfo InfoURL;
        public SURLInfo TokenURL;
        public SURLInfo SingOutURL;
        public bool UseTitle;
    }
}
