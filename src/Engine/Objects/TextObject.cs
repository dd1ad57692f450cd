/*
 * A floating text label that rises 70 pixels while its opacity follows a shared
 * AnimationObjectContainer, then hides itself. RecreateText sets the text and starting point,
 * resets both ScreenAnimations and activates the object. Update advances the animations, and Draw
 * reads the container's Pos for placement and its Zoom as an opacity factor. When the rising
 * animation completes it sets IsNasted, and after that Update and Draw do nothing.
 */
using System;
using Microsoft.Xna.Framework;
using Engine.Sprite;
using FarseerPhysics.Dynamics;
using Scenes;
using Microsoft.Xna.Framework.Graphics;
using Engine.UI;


namespace Engine.Objects
{
    public class TextObject : GameObject
    {
        AnimationObjectContainer ac;
        ScreenAnimation sa;
        ScreenAnimation sa2;
        private String text;
        public bool IsCentered = false;

        public TextObject(GameEngine pTheGame, World pWorld, WorldScene pScene)
            : base(pTheGame, pWorld, pScene)
        {
            // Both animations write to this one container, so the movement and the zoom apply to
            // the same label.
            ac = new AnimationObjectContainer();
            ac.Pos = Vector2.Zero;
            sa = new ScreenAnimation();
            sa2 = new ScreenAnimation();
            sa2.Elements.Add(new AnimElement()  {
				Elemement = ac, 
				AnimationType = enumAnimType.atZoomIn, 
				Speed =  1f , 
				StartPos = new Vector2(1f, 0f), 
				EndPos = new Vector2(0f, 0f), 
				IsDone = false 
				});
            sa.Elements.Add(new AnimElement()  {
				Elemement = ac, 
				AnimationType = enumAnimType.atBottomToTop, 
				Speed = 9f , 
				IsDone = false 
				});
            sa.OnAnimationComplete += delegate
            {
                IsNasted = true;
            };
        }

        public void RecreateText(Vector2 pPosition, String pText)
        {
            text = pText;
            ac.Pos = pPosition;
            sa.Reset();
            sa2.Reset();
            sa.Elements[0].StartPos = pPosition;
            // Moves the label 70 pixels up from its starting point.
            sa.Elements[0].EndPos = pPosition - new Vector2(0, 70);
            IsActive = true;
        }

       public override void  Update(GameTime gameTime)
        {
            if ((IsNasted) || (!IsActive)) return;


            if (!sa.IsAnimationComplete)
            sa.Update(gameTime);
            // Checked again after sa updates, so sa2 stops on the same frame that the rise
            // completes.
            if (!sa.IsAnimationComplete)
            sa2.Update(gameTime);
           base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if ((IsNasted) || (!IsActive)) return;
            if (IsCentered)
            {
                // A black copy drawn one pixel lower and to the right makes a shadow under the
                // white text, which is centred across a 480-pixel-wide band at the animated
                // height.
                DrawingTools.DrawString(spriteBatch, theGame.font, text, new Rectangle(1, (int)ac.Pos.Y + 1, 480, 25), Alignment.Center, Color.Black * ac.Zoom, 1f);
                DrawingTools.DrawString(spriteBatch, theGame.font, text, new Rectangle(0, (int)ac.Pos.Y, 480, 25), Alignment.Center, Color.White * ac.Zoom, 1f);
            }
            else
            {
                // Text that is not centred is drawn at 0.56 scale, with the yellow copy one pixel
                // up and to the left of the black one.
                spriteBatch.DrawString(theGame.font, text, ac.Pos, Color.Black * (ac.Zoom), 0f, Vector2.Zero, 0.56f, SpriteEffects.None, 0);
                spriteBatch.DrawString(theGame.font, text, ac.Pos - new Vector2(1f, 1f), Color.Yellow * (ac.Zoom), 0f, Vector2.Zero, 0.56f, SpriteEffects.None, 0);
            }
            base.Draw(gameTime, spriteBatch);
        }

        public override void Deactivate()
        {
            base.Deactivate();

        }
        public override void Dispose()
        {
            if (sa != null)
            {
                sa.OnAnimationComplete -= delegate { return; };
                sa.Elements.Clear();
            }
            if (sa2 != null)
            {
                sa2.Elements.Clear();
            }
            sa = null;
            sa2 = null;
            base.Dispose();
        }
    }
}
