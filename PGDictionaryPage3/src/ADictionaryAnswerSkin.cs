/*
 * Abstract container that leaves data refresh and all fixed and minimum size queries to
 * subclasses.
 */
using AIPortableService2;
using GarviViaCommonLogic1;
using PGQuestionPage1;

namespace PGDictionaryPage3
{
  public abstract class ADictionaryAnswerSkin :
    CContainer,
    IControlSizeLogic
  {
    public abstract void DataRefresh(SDictionaryAnswerSkinData iData);
    /// <summary>
    /// Height queries take a width and width queries take nothing, so a subclass can make its
    /// height depend on the width it gets.
    /// </summary>
    public abstract double FixedHeightGet(double iWidth);
    public abstract double FixedWidthGet();
    public abstract bool IsFixedHeight();
    public abstract bool IsFixedWidth();
    public abstract double MinHeightGet(double iWidth);
    public abstract double MinWidthGet();

    protected ADictionaryAnswerSkin()
      :
      base()
    {

    }
  }
}
