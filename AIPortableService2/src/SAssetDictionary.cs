/*
 * Geometry and drawing types for the UI layer: nullable edge offsets, value-type point, rectangle
 * and size, SVG drawing settings, a six-coefficient transform matrix and a layout tree node, plus
 * a helper that prints a nullable double. The three structs share one pattern: CompareTo passes
 * CComparer.Compare a lambda that orders them field by field, while Equals and the operators go
 * through CComparer and GetHashCode hashes the ToString text. The aspect and alignment enums
 * choose how an SVG sits in its box.
 */
namespace AIPortableService2
{

using System.Runtime.Serialization;


#region Enums

public static class CUserInterfaceCommonMethods
{
/// <summary>
/// Writes "&lt;null&gt;" when there is no value, so printed output tells a missing value apart from
/// zero; a value of 2.5 is printed in the current culture's number format.
/// </summary>
public static string StringGet(double? iValue)
	{
	string O = null;

	if (iValue != null)
		O = ((double)iValue).ToString();
	else
		O = "<null>";

	return O;
	}
}

[DataContract]
public enum AspectsEnum
{
[EnumMember]
None,
[EnumMember]
AspectFit,
[EnumMember]
AspectFill,
[EnumMember]
Fill,
}

/// <summary>
/// Left and Right hold the same values as Start and End, so comparisons treat each pair as one
/// member.
/// </summary>
[DataContract]
public enum AlignmentsEnum
{
[EnumMember]
None,
[EnumMember]
Start,
[EnumMember]
Center,
[EnumMember]
End,
// Names the parts use for the alignments above.
Left = Start,
Right = End,
}

#endregion


/// <summary>
/// Per-edge offsets where any edge may be null, meaning unset; IsReference makes the data contract
/// serializer keep an instance shared by several owners as a single object.
/// </summary>
[DataContract(IsReference = true)]
public class SOffset
{
[DataMember]
public double? Left;
[DataMember]
public double? Top;
[DataMember]
public double? Right;
[DataMember]
public double? Bottom;
public SOffset()
	{
	}
/// <summary>
/// A call with one positional argument, such as new SOffset(8), picks this overload over the
/// four-argument one because it needs no defaults filled in, and it sets all four edges to 8; new
/// SOffset() still picks the parameterless constructor, which leaves every edge null.
/// </summary>
public SOffset(
	double? iOffset = null)
	{
	Left = iOffset;
	Top = iOffset;
	Right = iOffset;
	Bottom = iOffset;
	}
/// <summary>
/// Picked for two or more positional arguments or for named ones: new SOffset(4, 2) gives left 4
/// and top 2, and leaves right and bottom null.
/// </summary>
public SOffset(
	double? iLeft = null,
	double? iTop = null,
	double? iRight = null,
	double? iBottom = null)
	{
	Left = iLeft;
	Top = iTop;
	Right = iRight;
	Bottom = iBottom;
	}
}


/// <summary>
/// A coordinate pair ordered by X first, then Y: (1, 5) is less than (2, 0), and (1, 2) is less
/// than (1, 3).
/// </summary>
[DataContract]
public struct SPoint : System.IEquatable<SPoint>, System.IComparable<SPoint>
{
[DataMember]
public double X;
[DataMember]
public double Y;
public SPoint(
	double iX,
	double iY)
	{
	X = iX;
	Y = iY;
	}

/// <summary>
/// GetHashCode hashes this text, so changing its format changes every hash, and the numbers follow
/// the current culture.
/// </summary>
public override string ToString()
	{
	string XText = "x: " + X.ToString();
	string YText = "y: " + Y.ToString();

	return XText + ", " + YText;
	}

public override int GetHashCode()
	{
	return ToString().GetHashCode();
	}

public bool Equals(SPoint iOther)
	{
	bool O = false;

	if (CComparer.Compare<SPoint>(this, iOther) == 0)
		O = true;

	return O;
	}

/// <summary>
/// Only a boxed SPoint can be equal; null or any other type gives false.
/// </summary>
public override bool Equals(object iOther)
	{
	bool O = false;

	if (iOther != null && iOther is SPoint)
		{
		SPoint Other = (SPoint)iOther;
		O = Equals(Other);
		}

	return O;
	}

/// <summary>
/// The lambda returns the first nonzero field comparison: for (3, 1) against (3, 4), X gives 0, so
/// Y decides and the result is negative.
/// </summary>
public int CompareTo(SPoint iOther)
	{
	return CComparer.Compare<SPoint>(this, iOther, false, (SPoint iX, SPoint iY) =>
		{
		int O = 0;

		O = iX.X.CompareTo(iY.X);

		if (O == 0)
			O = iX.Y.CompareTo(iY.Y);

		return O;
		});
	}

/// <summary>
/// == and != go through CComparer.Equals, while the ordering operators test the sign of
/// CComparer.Compare.
/// </summary>
public static bool operator ==(SPoint iX, SPoint iY)
	{
	return CComparer.Equals<SPoint>(iX, iY);
	}

public static bool operator !=(SPoint iX, SPoint iY)
	{
	return !CComparer.Equals<SPoint>(iX, iY);
	}

public static bool operator >(SPoint iX, SPoint iY)
	{
	bool O = false;

	if (CComparer.Compare<SPoint>(iX, iY) > 0)
		O = true;

	return O;
	}

public static bool operator >=(SPoint iX, SPoint iY)
	{
	bool O = false;

	if (CComparer.Compare<SPoint>(iX, iY) >= 0)
		O = true;

	return O;
	}

public static bool operator <(SPoint iX, SPoint iY)
	{
	bool O = false;

	if (CComparer.Compare<SPoint>(iX, iY) < 0)
		O = true;

	return O;
	}

public static bool operator <=(SPoint iX, SPoint iY)
	{
	bool O = false;

	if (CComparer.Compare<SPoint>(iX, iY) <= 0)
		O = true;

	return O;
	}
}


/// <summary>
/// A rectangle stored as its top-left corner plus its size; Right and Bottom are computed each
/// time, so left 10 with width 30 gives Right 40, and changing Width moves Right.
/// </summary>
[DataContract]
public struct SRect : System.IEquatable<SRect>, System.IComparable<SRect>
{
[DataMember]
public double Left;
[DataMember]
public double Top;
[DataMember]
public double Width;
[DataMember]
public double Height;

public double Bottom
	{
	get
		{
		return Top + Height;
		}
	}

public double Right
	{
	get
		{
		return Left + Width;
		}
	}

/// <summary>
/// Point (5, 8) with size (20, 10) gives left 5 and top 8, so Right is 25 and Bottom is 18.
/// </summary>
public SRect(
	SPoint iCoordinates,
	SSize iSize)
	{
	Left = iCoordinates.X;
	Top = iCoordinates.Y;
	Width = iSize.Width;
	Height = iSize.Height;
	}
public SRect(
	double iLeft,
	double iTop,
	double iWidth,
	double iHeight)
	{
	Left = iLeft;
	Top = iTop;
	Width = iWidth;
	Height = iHeight;
	}

/// <summary>
/// GetHashCode hashes this text, so the two must change together.
/// </summary>
public override string ToString()
	{
	string LeftText = "left: " + Left.ToString();
	string TopText = "top: " + Top.ToString();
	string WidthText = "width: " + Width.ToString();
	string HeightText = "height: " + Height.ToString();

	return LeftText + ", " + TopText + ", " + WidthText + ", " + HeightText;
	}

public override int GetHashCode()
	{
	return ToString().GetHashCode();
	}

public bool Equals(SRect iOther)
	{
	bool O = false;

	if (CComparer.Compare<SRect>(this, iOther) == 0)
		O = true;

	return O;
	}

public override bool Equals(object iOther)
	{
	bool O = false;

	if (iOther != null && iOther is SRect)
		{
		SRect Other = (SRect)iOther;
		O = Equals(Other);
		}

	return O;
	}

/// <summary>
/// Orders by Left, then Top, Width and Height, taking the first difference: (0, 0, 10, 50) comes
/// before (0, 0, 20, 5) because the widths differ before the heights are reached.
/// </summary>
public int CompareTo(SRect iOther)
	{
	return CComparer.Compare<SRect>(this, iOther, false, (SRect iX, SRect iY) =>
		{
		int O = 0;

		O = iX.Left.CompareTo(iY.Left);

		if (O == 0)
			O = iX.Top.CompareTo(iY.Top);

		if (O == 0)
			O = iX.Width.CompareTo(iY.Width);

		if (O == 0)
			O = iX.Height.CompareTo(iY.Height);

		return O;
		});
	}

public static bool operator ==(SRect iX, SRect iY)
	{
	return CComparer.Equals<SRect>(iX, iY);
	}

public static bool operator !=(SRect iX, SRect iY)
	{
	return !CComparer.Equals<SRect>(iX, iY);
	}

public static bool operator >(SRect iX, SRect iY)
	{
	bool O = false;

	if (CComparer.Compare<SRect>(iX, iY) > 0)
		O = true;

	return O;
	}

public static bool operator >=(SRect iX, SRect iY)
	{
	bool O = false;

	if (CComparer.Compare<SRect>(iX, iY) >= 0)
		O = true;

	return O;
	}

public static bool operator <(SRect iX, SRect iY)
	{
	bool O = false;

	if (CComparer.Compare<SRect>(iX, iY) < 0)
		O = true;

	return O;
	}

public static bool operator <=(SRect iX, SRect iY)
	{
	bool O = false;

	if (CComparer.Compare<SRect>(iX, iY) <= 0)
		O = true;

	return O;
	}
}


/// <summary>
/// Width and height, ordered by width and then height, so (10, 100) is less than (20, 1).
/// </summary>
[DataContract]
public struct SSize : System.IEquatable<SSize>, System.IComparable<SSize>
{
[DataMember]
public double Width;
[DataMember]
public double Height;
public SSize(
	double iWidth,
	double iHeight)
	{
	Width = iWidth;
	Height = iHeight;
	}

public override string ToString()
	{
	string WidthText = "width: " + Width.ToString();
	string HeightText = "height: " + Height.ToString();

	return WidthText + ", " + HeightText;
	}

public override int GetHashCode()
	{
	return ToString().GetHashCode();
	}

public bool Equals(SSize iOther)
	{
	bool O = false;

	if (CComparer.Compare<SSize>(this, iOther) == 0)
		O = true;

	return O;
	}

public override bool Equals(object iOther)
	{
	bool O = false;

	if (iOther != null && iOther is SSize)
		{
		SSize Other = (SSize)iOther;
		O = Equals(Other);
		}

	return O;
	}

public int CompareTo(SSize iOther)
	{
	return CComparer.Compare<SSize>(this, iOther, false, (SSize iX, SSize iY) =>
		{
		int O = 0;

		O = iX.Width.CompareTo(iY.Width);

		if (O == 0)
			O = iX.Height.CompareTo(iY.Height);

		return O;
		});
	}

public static bool operator ==(SSize iX, SSize iY)
	{
	return CComparer.Equals<SSize>(iX, iY);
	}

public static bool operator !=(SSize iX, SSize iY)
	{
	return !CComparer.Equals<SSize>(iX, iY);
	}

public static bool operator >(SSize iX, SSize iY)
	{
	bool O = false;

	if (CComparer.Compare<SSize>(iX, iY) > 0)
		O = true;

	return O;
	}

public static bool operator >=(SSize iX, SSize iY)
	{
	bool O = false;

	if (CComparer.Compare<SSize>(iX, iY) >= 0)
		O = true;

	return O;
	}

public static bool operator <(SSize iX, SSize iY)
	{
	bool O = false;

	if (CComparer.Compare<SSize>(iX, iY) < 0)
		O = true;

	return O;
	}

public static bool operator <=(SSize iX, SSize iY)
	{
	bool O = false;

	if (CComparer.Compare<SSize>(iX, iY) <= 0)
		O = true;

	return O;
	}
}


/// <summary>
/// Only the parameterless constructor sets the defaults, AspectFit and centered on both axes; the
/// name-only constructor leaves Aspect and both alignments at None, their zero value.
/// </summary>
public class SSvgSettings
{
public string ResourceName;
/// <summary>
/// Maps uint colors to uint colors; neither constructor creates it, so it stays null until
/// assigned.
/// </summary>
public System.Collections.Generic.Dictionary<uint, uint> ColorMapping;
public AspectsEnum Aspect;
public AlignmentsEnum XAlign;
public AlignmentsEnum YAlign;
public SSvgSettings()
	{
	Aspect = AspectsEnum.AspectFit;
	XAlign = AlignmentsEnum.Center;
	YAlign = AlignmentsEnum.Center;
	}
public SSvgSettings(
	string iResourceName)
	{
	ResourceName = iResourceName;
	}
}

public class STransformMatrix
{
public double xx;
public double xy;
public double x0;
public double yx;
public double yy;
public double y0;
/// <summary>
/// Sets only xx and yy to 1 and leaves the other four coefficients at 0.
/// </summary>
public STransformMatrix()
	{
	xx = 1;
	yy = 1;
	}
/// <summary>
/// Arguments go row by row: xx, xy, x0, then yx, yy, y0, so (2, 0, 5, 0, 2, 7) puts 2 in xx and yy,
/// 5 in x0 and 7 in y0.
/// </summary>
public STransformMatrix(
	double ixx,
	double ixy,
	double ix0,
	double iyx,
	double iyy,
	double iy0)
	{
	xx = ixx;
	xy = ixy;
	x0 = ix0;
	yx = iyx;
	yy = iyy;
	y0 = iy0;
	}
}


/// <summary>
/// A node of the tree that IPlatformSpecificUserControlLogic.LayoutUpdate returns: it holds its
/// view, its owner, an optional layout rectangle and its child nodes, plus its depth counted from
/// the root and from the leaves.
/// </summary>
public class SUIElementLayoutInfo
{
public object View;
public object Owner;
/// <summary>
/// The constructor does not set it, so it stays null until a rectangle is assigned.
/// </summary>
public SRect? Layout;
/// <summary>
/// This count and LevelFromLeaf start at 0, because the constructor sets only the view, the root
/// depth and Children.
/// </summary>
public long RecursiveChildrenCount;
public long LevelFromLeaf;
public long LevelFromRoot;
public System.Collections.Generic.List<SUIElementLayoutInfo> Children;
public SUIElementLayoutInfo(
	object iView,
	long iLevelFromRoot)
	{
	View = iView;
	LevelFromRoot = iLevelFromRoot;
	// Starts empty rather than null, so callers can add to it or loop over it at once.
	Children = new System.Collections.Generic.List<SUIElementLayoutInfo>();
	}
}
}
