/*
 * Lists the wolf's action states: idle, walk, run, attack and die.
 */
using Engine.Sprite;

namespace Engine.Objects.Player
{
    public enum enumWolfAction 
    { 
        waIdle, waWalk, waRun, waAttack, waDie
    }
}
