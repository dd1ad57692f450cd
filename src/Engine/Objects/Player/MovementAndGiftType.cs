/*
 * Enumerates the player's horizontal movement states and the three kinds of gift.
 */
using Engine;
using Engine.Objects;
using Engine.UI;
namespace Engine.Objects.Player
{
    public enum PlayerMovementType { Idle, Left, Right }

    public enum GiftType { gtHeal, gtCoin, gtItem }
}
