#if MONO
using Microsoft.Xna.Framework;
#endif

namespace Engine.Sprite
{
    public enum enumAnimType { atLeftToRight, atRightToLeft, atTopToBottom, atBottomToTop, atZoomIn, atZoomOut }
}
