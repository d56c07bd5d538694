/*
 * Platform layer through which shared code handles native UI elements, passed as plain objects. It
 * creates controls and containers, builds the tree by adding and removing children or setting
 * content, and reads or sets layout, size and position, opacity, visibility, enabled state,
 * z-order and background. LayoutUpdate returns the element's layout as a SUIElementLayoutInfo
 * tree.
 */
namespace AIPortableService2
{
public interface IPlatformSpecificUserControlLogic
{
SUIElementLayoutInfo LayoutUpdate(
	object iElement,
	bool iIgnoreVisibility);

double OpacityGet(
	object iElement);

void OpacitySet(
	object iElement,
	double iOpacity);

void SizeAndPositionSet(
	object iElement,
	double? iLeft = null,
	double? iTop = null,
	double? iWidth = null,
	double? iHeight = null);

void InputTransparentSet(
	object iElement,
	bool iValue);

/// <summary>
/// The positional SizeAndPositionSet overload, taking the position and size as an SPoint and an
/// SSize, or as a single SRect in the next overload.
/// </summary>
void SizeAndPositionSet(
	object iElement,
	SPoint iPoint,
	SSize iSize);

void SizeAndPositionSet(
	object iElement,
	SRect iRect);

object ControlCreate(
	object iOwner,
	params object[] iParams);

object ContainerCreate(
	object iOwner,
	params object[] iParams);

void ChildAppend(
	object iParent,
	object iChild);

void ChildRemove(
	object iParent,
	object iChild);

void ChildRemove(
	object iChild);

void Clear(
	object iParent);

bool ContentSet(
	object iContainer,
	object iContent);

object ContentGet(
	object iContainer);

object ParentGet(
	object iControl);

bool VisibleSet(
	object iUIElement,
	bool iNewState);

bool VisibleGet(
	object iUIElement);

bool EnabledSet(
	object iUIElement,
	bool iNewState);

bool EnabledGet(
	object iUIElement);

bool ZIndexSet(
	object iUIElement,
	int iNewValue);

int ZIndexGet(
	object iUIElement);

void Dispose(
	object iUIElement);

void BackgroundSet(
	object iUIElement,
	object iBackground);

object BackgroundGet(
	object iUIElement);
}
}
