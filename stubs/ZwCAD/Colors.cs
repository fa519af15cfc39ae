// Stand-in for ZWCAD: a plain replacement of the host's ZwSoft.ZwCAD.Colors types, not the product.
namespace ZwSoft.ZwCAD.Colors
{
    public class Color
    {
        internal Color(short colorIndex)
        {
            ColorIndex = colorIndex;
        }
        public short ColorIndex { get; }
    }
}
