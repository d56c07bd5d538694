/*
 * Contract for measuring a label against width and height constraints.
 */
using Xamarin.Forms;

namespace SolneDex
{
    public interface ILabel
    {
        SizeRequest OptimizedMeasure(double iWidthConstraint, double iHeightConstraint);
    }
}
