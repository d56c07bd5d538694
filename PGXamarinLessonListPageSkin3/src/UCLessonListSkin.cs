/*
 * Shows navigator items in a list view and reports the one the user selects. The first DataRefresh
 * creates the list view, applies its settings and names a row skin manager by assembly and type.
 * Every DataRefresh then turns each navigator item into a list item and stores a map from each
 * list item back to its navigator item. When a row is selected, that map turns the chosen list
 * item back into its navigator item for OnClickInvoke. Resize makes the list view fill the skin,
 * and the size queries either ask the list view or report zero or false.
 */
using System.Collections.Generic;

using AIPortableService2;
using GalroRio;
using static GalroRio.CExceptionService;
using XAListView1;
using GarviViaCommonLogicDecl1;
using PGMainPage1;
using PGPortableUISettingsProvider2;

namespace PGXamarinLessonListPageSkin3
{
  public class UCLessonListSkin:
    GarviViaCommonLogic1.ANavigatorSkin,
    IChildObjectsDisposeMethod
  {
    private UCListView mclsListView;
    private Dictionary<SItemData, SNavigatorSkinItemData> mdicListViewItems;
    /// <summary>
    /// The list view is created only in the first DataRefresh. Resize and the width and height
    /// getters use it, so DataRefresh has to run before them.
    /// </summary>
    private bool mblnControlsCreated;

    public override void DataRefresh(
      SNavigatorSkinData iData)
    {
      ExceptionIsolationCall(delegate()
        {
          if (mblnControlsCreated == false)
          {
            SBackgroundPageColors clsColors = CColorProvider.BackgroundPageColorsGet();

            Background = clsColors.Background;

            mclsListView = new UCListView();
            ChildAppend(
              mclsListView);
            mclsListView.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
            mclsListView.OnSelected += new XAListView1.UCListView.OnSelectedDelegate(ListView_OnSelected);

            SListViewSettings clsSettings = new SListViewSettings();

            clsSettings.IsEnabled = true;
            clsSettings.OddEvenRows = false;
            // Refers to the row skin manager by assembly and type name, not by a direct type
            // reference.
            clsSettings.SkinManager = new SDynamicReference(
              "PGXamarinLessonListPageSkin3",
              "PGXamarinLessonListPageSkin3.CListViewSkinManager",
              null);

            mclsListView.SettingsApply(
              clsSettings);

            mblnControlsCreated = true;
          }

          // The map is rebuilt on every refresh, so a selection can only be resolved against items
          // from the latest data.
          mdicListViewItems = new Dictionary<SItemData, SNavigatorSkinItemData>();
          List<SItemData> clsItems = new List<SItemData>();

          foreach (SNavigatorSkinItemData clsItemData in iData.Items)
          {
            SItemData clsNewItemData = new SItemData();

            clsNewItemData.IsEnabled = true;
            clsNewItemData.Position = clsItemData.Position;

            // Every item's CustomSkinItemData must be an SLessonSkinData; any other type makes the
            // cast throw.
            SLessonSkinData clsSkinData = (SLessonSkinData)clsItemData.CustomSkinItemData;

            clsNewItemData.SkinData = clsSkinData;
            clsItems.Add(
              clsNewItemData);
            mdicListViewItems.Add(
              clsNewItemData,
              clsItemData);
          }

          // The list view receives the items in the same order as iData.Items, each carrying its
          // navigator Position.
          mclsListView.DataRefresh(
            clsItems);
        });
    }

    public override void Resize(double iWidth, double iHeight)
    {
      ExceptionIsolationCall(delegate()
        {
          double dblX = 0;
          double dblY = 0;
          double dblWidth = iWidth;
          double dblHeight = iHeight;

          // The list view is placed at the origin with the skin's full size. Resize then lays out
          // its rows for that size.
          mclsListView.SizeAndPositionSet(
            dblX,
            dblY,
            dblWidth,
            dblHeight);

          mclsListView.Resize(
            dblWidth,
            dblHeight);
        });
    }

    /// <summary>
    /// Neither dimension is fixed, although FixedWidthGet and FixedHeightGet still return the list
    /// view's minimums.
    /// </summary>
    public override bool IsFixedWidth()
    {
      bool blnResult = false;

      ExceptionIsolationCall(delegate()
        {
          blnResult = false;
        });

      return blnResult;
    }

    public override bool IsFixedHeight()
    {
      bool blnResult = false;

      ExceptionIsolationCall(delegate()
        {
          blnResult = false;
        });

      return blnResult;
    }

    public override double FixedWidthGet()
    {
      double dblResult = 0.0;

      ExceptionIsolationCall(delegate()
        {
          dblResult = mclsListView.MinWidthGet();
        });

      return dblResult;
    }

    public override double FixedHeightGet(double iWidth)
    {
      double dblResult = 0.0;

      ExceptionIsolationCall(delegate()
        {
          dblResult = mclsListView.MinHeightGet();
        });

      return dblResult;
    }

    public override double MinHeightGet(double iWidth)
    {
      double dblResult = 0.0;

      ExceptionIsolationCall(delegate()
      {
        dblResult = mclsListView.MinHeightGet();
      });

      return dblResult;
    }

    public override double MinWidthGet()
    {
      double dblResult = 0.0;

      ExceptionIsolationCall(delegate()
      {
        // A minimum width of zero places no constraint on the width.
        dblResult = 0;
      });

      return dblResult;
    }

    void ListView_OnSelected(UCListView iSender, SItemData iOldItemSettings, SItemData iNewItemSettings)
    {
      ExceptionIsolationCall(delegate()
      {
        SNavigatorSkinItemData clsNavigatorItemData = null;

        // A null new item means the selection was cleared, and null is passed on to OnClickInvoke.
        // A list item that is missing from the map makes the indexer throw.
        if (iNewItemSettings != null)
        {
          clsNavigatorItemData = mdicListViewItems[iNewItemSettings];
        }

        OnClickInvoke(
          clsNavigatorItemData);
      });
    }

    /// <summary>
    /// List view errors are passed to this skin's own error handling.
    /// </summary>
    void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      ExceptionIsolationCall(delegate()
      {
        CExceptionService.OnErrorOccurredNotIsolationHandle(
          this,
          iException);
      });
    }

    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      ExceptionIsolationCall(delegate()
      {
        // The list view is disposed and its reference is dropped. Later resize or size queries
        // would find it null.
        CExceptionService.ObjectDispose(mclsListView);
        mclsListView = null;
      });

    }
  }
}
