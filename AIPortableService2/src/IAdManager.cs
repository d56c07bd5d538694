/*
 * Contract for a platform ad provider that works with full-screen ads by ad unit ID. An ad unit is
 * added, marked as rewarded video or not, and can then be queried, loaded and shown. The provider
 * reports each stage through events that pass itself as sender. Pause, Resume and Destroy let the
 * host drive it through its lifecycle.
 */
using System;

namespace AIPortableService2
{
using GalroRio;


public interface IAdManager:
IExceptionHandle,
IDisposable
{
event OnPlatformFullScreenAdOpenedDelegate OnFullScreenAdOpened;
event OnPlatformFullScreenAdClosedDelegate OnFullScreenAdClosed;
event OnPlatformFullScreenAdLeftApplicationDelegate OnFullScreenAdLeftApplication;
event OnPlatformFullScreenAdLoadedDelegate OnFullScreenAdLoaded;
event OnPlatformFullScreenAdFailedToLoadDelegate OnFullScreenAdFailedToLoad;
event OnPlatformAdVideoStartedDelegate OnAdVideoStarted;
event OnPlatformAdVideoRewardedDelegate OnAdVideoRewarded;

bool IsAdManagerInitialized();

void FullScreenAdAdd(string iAdUnitID, bool iIsRewardedVideo);
bool FullScreenAdExist(string iAdUnitID);
void FullScreenAdLoad(string iAdUnitID);
bool IsFullScreenAdLoaded(string iAdUnitID);
void FullScreenAdShow(string iAdUnitID);

void Pause();
void Resume();
void Destroy();
}
}
