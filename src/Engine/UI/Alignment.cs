/*
 * Combinable alignment bit flags, e.g. Left | Top = 5; Center is zero, meaning no flag set.
 */
using System;
namespace Engine.UI
{
    [Flags]
    public enum Alignment
    {
        Center = 0, Left = 1, Right = 2, Top = 4, Bottom = 8
    }
}
