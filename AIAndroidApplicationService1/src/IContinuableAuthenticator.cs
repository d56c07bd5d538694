/*
 * Declares a single Continue method that receives an authentication result as a string.
 */
using AIPortableTextToSpeech1;
using GalroRio;
using AIThreadingManager1;

namespace AIAndroidApplicationService1
{
    public interface IContinuableAuthenticator
    {
        void Continue(string iAuthenticationResult);
    }
}
