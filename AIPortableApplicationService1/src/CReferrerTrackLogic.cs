/*
 * Finds the newest referrer track file in external storage and deserializes it. Files whose names
 * start with the ReferrerTrack_ prefix are collected and ordered by the integer between the prefix
 * and the first dot, and the last one is read. In the TestDesktop runtime mode a fixed sample
 * track is returned when no such file exists.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;

namespace AIPortableApplicationService1 {
  public static class CReferrerTrackLogic {
    private const String FILE_EXTENSION_SEPARATOR = ".";
    private static String FILE_NAME_PREFIX_REFERRER_TRACK = "ReferrerTrack_";

    public static SReferrerTrack ReferrerTrackGet() {
      SReferrerTrack rTrack = null;
      Int32? lTrackIndex;
      String lFileName = RecentReferrerFileNameGet(out lTrackIndex);
      // With no track file, the result stays null outside TestDesktop mode.
      if (String.IsNullOrWhiteSpace(lFileName)) {
        if (CApplication.RuntimeMode == RuntimeModesEnum.TestDesktop) {
          rTrack = new SReferrerTrack();

          rTrack.AdvertisingID = "AdvertisingID_Test";
          rTrack.AppVersion = new SVersion("2018.0331.0000");
          rTrack.CreationTimestamp = DateTime.Now;
          rTrack.LimitAdvertisingIDUsage = false;

          rTrack.Params.Add("p1_test", "p3_value_test");
          rTrack.Params.Add("p2_test", "p4_value_test");
        }
      } else {
        // A failed read or deserialization is swallowed, so the caller gets null, just as when no
        // file exists.
        try {
          rTrack = CSerializer.SerializedObjectGet<SReferrerTrack>(CFileSystem.FileDataRead(StorageTypesEnum.External, lFileName));
        } catch (Exception) {
        }
      }

      return rTrack;
    }

    public static String RecentReferrerFileNameGet(out Int32? oIndex) {
      String rReferrerFileName = null;
      Int32? rRecentTrackIndex = null;

      List<String> lAllFiles = CFileSystem.FilesGet(StorageTypesEnum.External);
      List<String> lTrackFiles = new List<String>();
      foreach (String bFileName in lAllFiles) {
        // The prefix match ignores case under the current culture, so "referrertrack_3.dat" is
        // also collected.
        if (bFileName.StartsWith(FILE_NAME_PREFIX_REFERRER_TRACK, StringComparison.CurrentCultureIgnoreCase)) {
          lTrackFiles.Add(bFileName);
        }
      }

      if (lTrackFiles.Count > 0) {
        // Orders the files by parsed index through CComparer.Compare, and the last element after
        // sorting is taken as the most recent track.
        lTrackFiles.Sort(delegate (String iX, String iY) {
          Int32? lTrackTXIndex = TrackIndexGet(iX);
          Int32? lTrackTYIndex = TrackIndexGet(iY);
          return CComparer.Compare(lTrackTXIndex, lTrackTYIndex);
        });
        rReferrerFileName = lTrackFiles[lTrackFiles.Count - 1];
        rRecentTrackIndex = TrackIndexGet(rReferrerFileName);
      }

      oIndex = rRecentTrackIndex;
      return rReferrerFileName;
    }

    private static Int32? TrackIndexGet(String iFileName) {
      Int32? rTrackIndex = null;
      if (!String.IsNullOrWhiteSpace(iFileName)) {
        // Example: "ReferrerTrack_12.json" is cut at the first dot to "ReferrerTrack_12", and
        // skipping the 14-character prefix leaves "12".
        String lIndexString = iFileName.Split(new String[] { FILE_EXTENSION_SEPARATOR }, StringSplitOptions.None)[0].Substring(FILE_NAME_PREFIX_REFERRER_TRACK.Length);
        Int32 lConvertedIndex;
        // Text that is not numeric, as in "ReferrerTrack_a.json", leaves the index null.
        if (!String.IsNullOrWhiteSpace(lIndexString) && Int32.TryParse(lIndexString, out lConvertedIndex)) {
          rTrackIndex = lConvertedIndex;
        }
      }
      return rTrackIndex;
    }
  }
}
