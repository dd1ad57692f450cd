/*
 * Enumerates the scene's extra modes; emNone is zero, so it is the default value.
 */
using Microsoft.Xna.Framework;
using Engine;
using Engine.Objects;

using Engine.Objects.Player;

namespace Scenes
{
    public enum ExtraMode { emNone, emDoublePower, emDrill, emShield, emWolf };
}
