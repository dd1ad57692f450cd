/*
 * Base class for the screens held in GameEngine.Windows, with enabled, visible and update flags
 * and a list of UI components that every pass treats as Buttons. The constructor calls the virtual
 * LoadContent. Update runs button input in three passes, DrawScreen sets IsReady on the first draw
 * and draws the buttons, and Dispose empties and disposes the component list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Engine.UI;

namespace Engine.Window
{
	public class BaseWindow
	{
		public bool IsReady { get; private set; }

		public bool IsDisposing { get; private set; }

		public object Data { get; set; }

		public string ID { get; set; }

		public GameEngine theGame { get; private set; }

		public IServiceProvider theServiceProvide { get; private set; }

		public bool IsEnabled { get; set; }

		public bool IsDoUpdate { get; set; }

		public bool IsVisible { get; set; }

		public List<DrawableGameComponent> UIComponents = new List<DrawableGameComponent>();

		public BaseWindow(GameEngine pTheGame, IServiceProvider pTheServiceProvider)
		{
			IsReady = false;
			IsEnabled = true;
			IsVisible = true;
			IsDoUpdate = true;
			theGame = pTheGame;
			theServiceProvide = pTheServiceProvider;
			// This virtual call runs a subclass override before the subclass constructor body, so
			// fields that the subclass sets in its constructor are still unset inside LoadContent.
			LoadContent();
		}

		public virtual void LoadContent()
		{
		}

		public virtual void ActivateWindow()
		{
			IsEnabled = true;
			IsVisible = true;
		}

		/// <summary>
		/// By default the window is also hidden. Passing true keeps it drawing while it no longer
		/// updates.
		/// </summary>
		public virtual void DeactivateWindow(bool pIsVisible = false)
		{
			IsEnabled = false;
			IsVisible = pIsVisible;
		}

		public Button FindButtonByID(string id)
		{
			// Returns the first component with a matching ID, cast to Button.
			return UIComponents.Find(x => (x as Button).ID == id) as Button;
		}

		public Button AddUIButtonComponent(Button pButton)
		{
			UIComponents.Add(pButton);
			return pButton;
		}

		public void RemoveUIButtonComponent(Button pButton)
		{
			UIComponents.Remove(pButton);
		}

		public virtual void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
		{
			if (IsDisposing || !IsDoUpdate || !IsEnabled || UIComponents == null)
			{
				return;
			}
			// First pass: each visible, enabled button gets Update and StartHandleInput. Then
			// every Pressed or Moved touch is checked against those buttons, and finally each gets
			// EndHandleInput.
			for (int i = 0; i < UIComponents.Count; i++)
			{
				if ((UIComponents[i] as Button).IsVisible && (UIComponents[i] as Button).IsEnabled)
				{
					UIComponents[i].Update(gameTime);
					(UIComponents[i] as Button).StartHandleInput();
				}
			}
			TouchCollection touches = theGame.touchState;
			if (touches.Count > 0)
			{
				for (int j = 0; j < touches.Count; j++)
				{
					TouchLocation touchLocation = touches[j];
					// Only Pressed and Moved touches pass; Released and Invalid ones are skipped.
					// Two fingers down means two CheckHandleInput calls per button.
					if (touchLocation.State != TouchLocationState.Moved)
					{
						if (touchLocation.State != TouchLocationState.Pressed)
						{
							continue;
						}
					}
					for (int k = 0; k < UIComponents.Count; k++)
					{
						if ((UIComponents[k] as Button).IsVisible && (UIComponents[k] as Button).IsEnabled)
						{
							(UIComponents[k] as Button).CheckHandleInput(touchLocation.Position);
						}
					}
				}
			}
			for (int l = 0; l < UIComponents.Count; l++)
			{
				if ((UIComponents[l] as Button).IsVisible && (UIComponents[l] as Button).IsEnabled)
				{
					(UIComponents[l] as Button).EndHandleInput();
				}
			}
		}

		public void DrawUIComponents(GameTime gameTime)
		{
			if (UIComponents == null)
			{
				return;
			}
			for (int i = 0; i < UIComponents.Count; i++)
			{
				if (UIComponents[i] != null && (UIComponents[i] as Button).IsVisible)
				{
					Button button = (UIComponents[i] as Button);
					// Only buttons with DrawOrder 0 are drawn here.
					if (button.DrawOrder == 0)
					{
						UIComponents[i].Draw(gameTime);
					}
				}
			}
		}

		public virtual void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
		{
			if (IsDisposing)
			{
				return;
			}
			// IsReady stays false until the first DrawScreen reaches this point, so a subclass
			// override must call the base to set it.
			if (!IsReady)
			{
				IsReady = true;
			}
			DrawUIComponents(gameTime);
		}

		public virtual void Dispose()
		{
			// Setting this first makes Update and DrawScreen return early while the list is
			// emptied.
			IsDisposing = true;
			bool isEmptying = true;
			// Removes and disposes the front button until the list is empty. A null entry at the
			// front stops the loop and leaves it and the entries after it in the list.
			while (isEmptying)
			{
				isEmptying = false;
				if (UIComponents.Count <= 0)
				{
					continue;
				}
				isEmptying = true;
				if (UIComponents[0] == null)
				{
					break;
				}
				Button button = (UIComponents[0] as Button);
				UIComponents.RemoveAt(0);
				button.OnTouching -= delegate(object s, EventArgs e)
				{
				};
				button.OnStopTouching -= delegate(object s, EventArgs e)
				{
				};
				button.OnClick -= delegate(object s, EventArgs e)
				{
				};
				button.Dispose();
			}
		}
	}
}
