// Stands in for VPaint's VPaintLayer: src only names the type.
namespace Valkyrie.VPaint
{
	public class VPaintLayer {}
}
