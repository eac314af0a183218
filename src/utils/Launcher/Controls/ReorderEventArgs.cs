/*
 * Enumerations for drag reordering: a special move type, the quadrant that was hit, and before or
 * after placement.
 */
using System.Windows;

namespace Launcher.Controls
{
    public enum SpecialMoveType
    {
        None,
        MoveBefore,
        MoveAfter
    }

    public enum ReorderQuadrant
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public enum ReorderPlacement
    {
        Before,
        After
    }
}
