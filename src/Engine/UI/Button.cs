/*
 * Draws a textured, captioned button on top of Clickable's hit testing and click events, with an
 * optional pulsing zoom. Each constructor builds a private AnimationObjectContainer at Zoom 1 and
 * a ScreenAnimation whose looping zoom-in element swings that Zoom between 1 and an end scale.
 * Update advances it only while IsZoomAnim is set and the button is visible and enabled, and Draw
 * reads the resulting Zoom. In IsZoomNoOrigin mode, PrepareTexture renders texture and caption
 * once into an off-screen target that Draw scales; otherwise both are drawn every frame. With
 * IsCustomDraw set, drawing is left to OnCustomDraw handlers.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Engine.Sprite;
using Android.App;

namespace Engine.UI
{
    public class Button : Clickable
    {
        /// <summary>
        /// CaptionPosition moved one pixel right and down for the shadow pass; it is computed in
        /// the constructor, so changing CaptionPosition later does not move it.
        /// </summary>
        public Rectangle captionShadowPosition;

        /// <summary>
        /// Makes Update run the zoom pulse and, in normal drawing mode, makes Draw use the zoomed,
        /// centred-origin draw call.
        /// </summary>
        public bool IsZoomAnim;
        
        /// <summary>
        /// Holds the Zoom written by sa_zoomin and read by Draw; its Pos is not used here.
        /// </summary>
        AnimationObjectContainer animContainer;
        /// <summary>
        /// Each constructor adds one looping element, which never sets IsDone, so the pulse keeps
        /// going as long as it is updated.
        /// </summary>
        ScreenAnimation sa_zoomin = new ScreenAnimation();

        /// <summary>
        /// When set, Draw uses the off-screen picture from PrepareTexture, scaled from its top-left
        /// corner, and does not draw the caption again.
        /// </summary>
        public bool IsZoomNoOrigin;

        /// <summary>
        /// Picture of texture plus caption, sized to the button's rectangle; null until
        /// PrepareTexture's action has run.
        /// </summary>
        RenderTarget2D renderTexture;

        public event EventHandler OnCustomDraw;

        public string ID { get; set; }

        /// <summary>
        /// Multiplies the draw colour: 1 keeps it as is, 0.5 halves every channel including alpha.
        /// </summary>
        public float AlphaColorRate { get; set; }

        public SpriteEffects spriteEffect;

        public Texture2D Texture { get; set; }

        /// <summary>
        /// Tint used when not touched; while touching, Draw uses Color.Wheat instead.
        /// </summary>
        public Color TextureColor = Color.White;

        public Object Data2 { get; set; }
        public Object Data { get; set; }

        public String Caption { get; set; }
        public Rectangle CaptionPosition { get; set; }
        public Alignment Alignment;

        public float CaptionSize { get; set; }

        public Color CaptionForeColor { get; set; }
        public Color CaptionShadowColor { get; set; }

        public SpriteFont CapitionSpriteFont { get; set; }

        public bool IsVisible { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsCustomDraw { get; set; }

        /// <summary>
        /// CaptionPosition is relative to the button's top-left corner, because Draw adds
        /// Rectangle.Left and Top to it. The button starts visible, enabled and fully opaque.
        /// </summary>
        public Button(string pID, GameEngine pGameEngine, Rectangle pSize, Texture2D pTexture, SpriteFont pSpriteFont, String pCaption, Rectangle pCaptionPosition, Single pCaptionSize, Color pCaptionForeColor, Color pCaptionShadowColor, Alignment pAlignment, bool pIsCustomDraw, SoundEffect pSound)
            : base(pGameEngine, pSize)
        {
            this.ID = pID;
            this.Texture = pTexture;
            this.CapitionSpriteFont = pSpriteFont;
            this.Caption = pCaption;
            this.CaptionPosition = pCaptionPosition;
            this.CaptionSize = pCaptionSize;
            this.CaptionForeColor = pCaptionForeColor;
            this.CaptionShadowColor = pCaptionShadowColor;
            this.Alignment = pAlignment;
            this.IsCustomDraw = pIsCustomDraw;
            this.DrawOrder = 0;
            this.Sound = pSound;
            captionShadowPosition = new Rectangle(CaptionPosition.Left + 1, CaptionPosition.Top + 1, CaptionPosition.Width, CaptionPosition.Height);
            this.AlphaColorRate = 1f;

            IsEnabled = true;
            IsVisible = true;

			animContainer = new AnimationObjectContainer();
			animContainer.Zoom = 1f;

			// Speed 80 × 0.001 = 0.08 per second, so Zoom takes 0.04 / 0.08 = 0.5 s to shrink from
			// 1 to 0.96 and another 0.5 s to grow back, one pulse per second.
			sa_zoomin.Elements.Add(new AnimElement()
			{
				Elemement = animContainer,
				AnimationType = enumAnimType.atZoomIn,
				IsLoop = true,
				IsDone = false,
				IsFirstcontact = false,
				Speed = 80.0f * 0.001f,
				StartPos = new Vector2(1f, 0),
				EndPos = new Vector2(0.96f, 0)
			});
        }

        /// <summary>
        /// Like the other constructor, but the pulse shrinks to pEndZoom instead of 0.96, and with
        /// IsZoomNoOrigin the off-screen picture is prepared right away.
        /// </summary>
        public Button(string pID, GameEngine pGameEngine, Rectangle pSize, Texture2D pTexture, SpriteFont pSpriteFont, String pCaption, Rectangle pCaptionPosition, Single pCaptionSize, Color pCaptionForeColor, Color pCaptionShadowColor, Alignment pAlignment, bool pIsCustomDraw, SoundEffect pSound, bool pIsZoomNoOrigin,  float pEndZoom)
            : base(pGameEngine, pSize)
        {
            this.IsZoomNoOrigin = pIsZoomNoOrigin;

            this.ID = pID;
            this.Texture = pTexture;
            this.CapitionSpriteFont = pSpriteFont;
            this.Caption = pCaption;
            this.CaptionPosition = pCaptionPosition;
            this.CaptionSize = pCaptionSize;
            this.CaptionForeColor = pCaptionForeColor;
            this.CaptionShadowColor = pCaptionShadowColor;
            this.Alignment = pAlignment;
            this.IsCustomDraw = pIsCustomDraw;
            this.DrawOrder = 0;
            this.Sound = pSound;
            captionShadowPosition = new Rectangle(CaptionPosition.Left + 1, CaptionPosition.Top + 1, CaptionPosition.Width, CaptionPosition.Height);
            this.AlphaColorRate = 1f;

            IsEnabled = true;
            IsVisible = true;

			animContainer = new AnimationObjectContainer();
			animContainer.Zoom = 1f;

			sa_zoomin.Elements.Add(new AnimElement()
			{
				Elemement = animContainer,
				AnimationType = enumAnimType.atZoomIn,
				IsLoop = true,
				IsDone = false,
				IsFirstcontact = false,
				Speed = 80.0f * 0.001f,
				StartPos = new Vector2(1f, 0),
				EndPos = new Vector2(pEndZoom, 0)
			});

            if (IsZoomNoOrigin)
            {
                PrepareTexture();
            }
        }

        /// <summary>
        /// Queues, through the Android activity's RunOnUiThread, work that disposes any previous
        /// target, renders the texture at its own size at (0,0) plus the caption into a new target
        /// the size of the button, then switches drawing back to the back buffer. The picture
        /// reflects Texture and Caption as they were when it ran, so after changing them
        /// PrepareTexture must be called again.
        /// </summary>
        public void PrepareTexture()
        {
            Activity ac = global::Microsoft.Xna.Framework.Game.Activity;
            ac.RunOnUiThread(new Action(() =>
            {
                Game.GraphicsDevice.Clear(Color.Transparent);
                if (renderTexture != null) renderTexture.Dispose();
                renderTexture = new RenderTarget2D(
                    Game.GraphicsDevice,
                    this.Rectangle.Width,
                    this.Rectangle.Height,
                    false,
                    SurfaceFormat.Color,
                    DepthFormat.None);


                Game.GraphicsDevice.SetRenderTarget(renderTexture);
                
                Game.GraphicsDevice.Clear(Color.Transparent);

                Game.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                Game.GraphicsDevice.BlendState = BlendState.AlphaBlend;

                using (SpriteBatch updateFrameSpriteBatch = new SpriteBatch(Game.GraphicsDevice))
                {
                    updateFrameSpriteBatch.Begin(SpriteSortMode.Immediate,
                        BlendState.AlphaBlend,
                        null,
                        null,
                        null,
                        null);
                    // Inside the target the button's top-left is the origin, so the caption goes
                    // at CaptionPosition without adding the rectangle's position, unlike Draw.
                    updateFrameSpriteBatch.Draw(this.Texture, Vector2.Zero, Color.White);

                    // A Transparent shadow colour skips the shadow pass, here and in Draw.
                    if (this.CaptionShadowColor != Color.Transparent)
                    {
                        DrawingTools.DrawString(updateFrameSpriteBatch, this.CapitionSpriteFont,
                            this.Caption, new Rectangle(this.captionShadowPosition.Left,
                                this.captionShadowPosition.Top,
                                this.captionShadowPosition.Width, this.captionShadowPosition.Height),
                                this.Alignment, this.CaptionShadowColor, this.CaptionSize);
                    }
                    DrawingTools.DrawString(updateFrameSpriteBatch, this.CapitionSpriteFont,
                        this.Caption, new Rectangle(this.CaptionPosition.Left,
                            this.CaptionPosition.Top, this.CaptionPosition.Width, this.CaptionPosition.Height),
                                this.Alignment, this.CaptionForeColor, this.CaptionSize);
                    
                    updateFrameSpriteBatch.End();
                }

                Game.GraphicsDevice.SetRenderTarget(null);
            }));
        }

        /// <summary>
        /// While the button is hidden or disabled the zoom pulse freezes and the base Update is
        /// skipped.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (this.IsVisible && this.IsEnabled)
            {
                if (IsZoomAnim)
                {
                    sa_zoomin.Update(gameTime);
                }
                base.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (this.IsVisible == true)
            {
                if (IsCustomDraw == false)
                {
                    if (Texture != null)
                    {
                        // Touching swaps the tint to Wheat; AlphaColorRate then fades whichever
                        // colour was chosen.
                        Color _color = this.IsTouching == true ? Color.Wheat : TextureColor;

                        if (IsZoomNoOrigin)
                        {
                            // Nothing is drawn while renderTexture is still null. Scale is
                            // animContainer.Zoom with a zero origin, so the picture shrinks toward
                            // its top-left corner.
                            if(renderTexture != null)
                                Game.spriteBatch.Draw(renderTexture, new Vector2(this.Rectangle.Left, this.Rectangle.Top), null, _color * AlphaColorRate, 0f, Vector2.Zero, animContainer.Zoom, SpriteEffects.None, 0f);
                        }
                        else
                        {
                            if (spriteEffect == SpriteEffects.None)
                            {
                                if (this.IsZoomAnim)
                                {
                                    // Origin is half the rectangle size; the destination is
                                    // shifted by a quarter of width and height (minus 3 on Y) and
                                    // scaled by Zoom. A 100,200,80,40 rectangle at Zoom 0.96 gives
                                    // origin 40,20 and destination 120,207,77,38.
                                    var origin = new Vector2(Convert.ToInt32(this.Rectangle.Width) / 2f, Convert.ToInt32(this.Rectangle.Height) / 2f);
                                    Game.spriteBatch.Draw(this.Texture, new Rectangle(this.Rectangle.Left + Convert.ToInt32(origin.X / 2), this.Rectangle.Top + Convert.ToInt32(origin.Y / 2) - 3, Convert.ToInt32(this.Rectangle.Width * animContainer.Zoom), Convert.ToInt32(Rectangle.Height * animContainer.Zoom)), null, _color * AlphaColorRate, 0f, origin, SpriteEffects.None, 0f);
                                }
                                else
                                {
                                    Game.spriteBatch.Draw(this.Texture, this.Rectangle, _color * AlphaColorRate);
                                }
                            }
                            else
                            {
                                // Flipped drawing uses the plain rectangle with no zoom.
                                Game.spriteBatch.Draw(this.Texture, this.Rectangle, null, _color * AlphaColorRate, 0f,
                                    Vector2.Zero, spriteEffect, 0f);
                            }

                            // Captions are drawn after the texture so they sit on top; an empty or
                            // null Caption skips them.
                            if (string.IsNullOrEmpty(Caption) == false)
                            {
                                // for shadow color
                                if (this.CaptionShadowColor != Color.Transparent)
                                {
                                    DrawingTools.DrawString(this.Game.spriteBatch, this.CapitionSpriteFont,
                                        this.Caption, new Rectangle(this.Rectangle.Left + this.captionShadowPosition.Left,
                                            this.Rectangle.Top + this.captionShadowPosition.Top,
                                            this.captionShadowPosition.Width, this.captionShadowPosition.Height),
                                        this.Alignment, this.CaptionShadowColor, this.CaptionSize);
                                }
                                DrawingTools.DrawString(this.Game.spriteBatch, this.CapitionSpriteFont,
                                    this.Caption, new Rectangle(this.Rectangle.Left + this.CaptionPosition.Left,
                                        this.Rectangle.Top + this.CaptionPosition.Top, this.CaptionPosition.Width, this.CaptionPosition.Height),
                                        this.Alignment, this.CaptionForeColor, this.CaptionSize);
                            }
                        }
                    }
                }
                else
                {
                    // Texture and caption are not drawn here; subscribers draw the button
                    // themselves and receive null event args.
                    if (OnCustomDraw != null)
                    {
                        OnCustomDraw(this, null);
                    }
                }

                base.Draw(gameTime);
            }
        }

        protected override void Dispose(bool disposing)
        {
            this.OnClick -= (s, e) => { };
            this.OnTouching -= (s, e) => { };
            if (OnCustomDraw != null) this.OnCustomDraw -= (s, e) => { };
            // Frees the render target made by PrepareTexture before the base component is
            // disposed.
            if (renderTexture != null) renderTexture.Dispose();
            base.Dispose(disposing);

        }
    }
}
