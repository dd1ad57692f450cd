/*
 * Draws text inside a rectangle using a flags-style Alignment, by shifting the drawing origin.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Engine.UI
{
    public class DrawingTools
    {
        public static void DrawString(SpriteBatch spriteBatch, SpriteFont font, String text, Rectangle bounds, Alignment align, Color color, float scale)
        {
            // Exactly Left draws unscaled at the top-left corner; other values place the text's
            // centre at bounds.GetCenter() and push it toward the flagged edges.
            if (align == Alignment.Left)
            {
                spriteBatch.DrawString(font, text, new Vector2(bounds.Left, bounds.Top), color);
                return;
            }

            Vector2 textSize = font.MeasureString(text);
            Vector2 rectCenter = bounds.GetCenter();
            Vector2 textCenter = textSize * 0.5f;

            if (align.HasFlag(Alignment.Left))
                textCenter.X = bounds.Width / 2;

            // Bounds 200 wide, text 60 wide, Right: origin X becomes 30 - (100 - 30) = -40, so the
            // text ends 100 right of the centre point.
            if (align.HasFlag(Alignment.Right))
                textCenter.X -= (bounds.Width / 2) - textSize.X / 2;

            if (align.HasFlag(Alignment.Top))
                textCenter.Y += (bounds.Height / 2) - textSize.Y / 2;

            if (align.HasFlag(Alignment.Bottom))
                textCenter.Y -= (bounds.Height / 2) - textSize.Y / 2;

            spriteBatch.DrawString(font, text, rectCenter, color, 0, textCenter, scale, SpriteEffects.None, 0);
        }
    }
}
