/*
 * A control's fixed and minimum sizes; each height is computed for a given width.
 */
namespace AIPortableService2
{

public interface IControlSizeLogic
{
bool IsFixedWidth();
bool IsFixedHeight();

double FixedWidthGet();
double FixedHeightGet(double iWidth);

double MinWidthGet();
double MinHeightGet(double iWidth);
}
}
