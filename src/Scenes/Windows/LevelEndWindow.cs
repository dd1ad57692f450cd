/*
 * Shows the end-of-level panel with victory or defeat, coins earned, first-clear bonus and total,
 * and buttons for next level, restart, level list and shop. Open runs once per level end: it works
 * out the bonus, advances the player level on a first clear, unlocks at most one item with its own
 * animation, then saves coins and level progress. Update advances two ScreenAnimation sequences,
 * and DrawScreen reads zoom and position values from their containers. The panel, its rows and the
 * unlock overlay are drawn from those values, so nothing shows until the animations have scaled it
 * up.
 */
using Engine;
using Engine.Window;
using Engine.UI;
using Engine.Sprite;
using Engine.Helper;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;
namespace Scenes.Windows
{
	public class LevelEndWindow : BaseWindow
	{
		private WorldScene theScene;

		private Texture2D texture_window;
		private Texture2D texture_backgr;

		private Vector2 pos_window = new Vector2(18, 115);

		/// <summary>
		/// Set by Open. It picks the window texture, the title and whether the bonus can be
		/// non-zero.
		/// </summary>
		public Boolean IsVictory = false;

		/// <summary>
		/// After Open, total always equals levelcompletebonus plus coincollected. The bonus stays 0
		/// on a defeat or on a replay of a level already passed.
		/// </summary>
		public int coincollected = 0;
		public int total = 0;
		public int levelcompletebonus = 0;
 
		/// <summary>
		/// Index layout used by Open and DrawScreen: 0 to 2 are the earned row (label, coin icon,
		/// amount), 3 to 5 the bonus row, 6 to 8 the total row, 9 the texture_c image, and 10 the
		/// window, whose Pos.Y sets the panel's vertical position.
		/// </summary>
		public List<AnimationObjectContainer> animContainer = new List<AnimationObjectContainer>();

		public ScreenAnimation sa = new ScreenAnimation();

		/// <summary>
		/// Both light text colours start equal. On defeat, text is drawn in these over a green
		/// shadow one pixel lower. On victory, Open sets tColorBlack and tColorWhite to one dark
		/// colour and the shadow passes are skipped.
		/// </summary>
		private Color tColorYellow = new Color(255, 249, 231);
		private Color tColorWhite =  new Color(255, 249, 231);
		private Color tColorBlack =  new Color(0, 128, 0);

		private Texture2D texture_c;
		private Texture2D itemEarnedTexture;
		private Vector2 originItemEarned;
		/// <summary>
		/// While true, DrawScreen draws the unlock overlay. The overlay animation's completion
		/// handler clears it.
		/// </summary>
		private Boolean isItemEarned;

		ScreenAnimation sa_ItemEarned = new ScreenAnimation();

		/// <summary>
		/// animIContainer supplies the overlay's scale; animIContainer1 supplies the position of
		/// the sunburst and the item.
		/// </summary>
		AnimationObjectContainer animIContainer = new AnimationObjectContainer();
		AnimationObjectContainer animIContainer1 = new AnimationObjectContainer();

		private AnimationPlayer spriteSunBurst;
		/// <summary>
		/// Pivot passed when drawing the sunburst, so it scales and moves around this point.
		/// </summary>
		private Vector2 originSunBurst = new Vector2(62, 62);

		public LevelEndWindow(GameEngine pTheGame, IServiceProvider pTheServiceProvider, WorldScene pTheScene)
			: base(pTheGame, pTheServiceProvider)
		{
			theScene = pTheScene;
				
			
			// One click sound is shared by all four buttons.
			SoundEffect soundEffect = theGame.engineContent.FindSoundById("snd_click").SoundEffect;
									   
			AddUIButtonComponent(new Button("btnPlayNext", theGame, new Rectangle(220, 398, 116, 118), theGame.engineContent.FindTexureByID("button_vplay"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundEffect) { IsZoomAnim = true });
			AddUIButtonComponent(new Button("btnRestart", theGame, new Rectangle(126, 441, 66, 67), theGame.engineContent.FindTexureByID("button_vrestart"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundEffect) { IsZoomAnim = true });
			AddUIButtonComponent(new Button("btnClose", theGame, new Rectangle(338, 441, 66, 67), theGame.engineContent.FindTexureByID("button_vlevel"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundEffect) { IsZoomAnim = true });
			AddUIButtonComponent(new Button("btnShop", theGame, new Rectangle(210, 540, 144, 144), theGame.engineContent.FindTexureByID("button_shopbt"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundEffect) { IsZoomAnim = true });

			#region closen
			this.FindButtonByID("btnClose").OnClick += (s, e) =>
			{
				theScene.Close();
			};
			#endregion

			#region shop menu
			this.FindButtonByID("btnShop").OnClick += (s, e) =>
			{
				theScene.CloseAndShop();
			};
			#endregion

			#region next level
			this.FindButtonByID("btnPlayNext").OnClick += (s, e) =>
			{
				theScene.NextLevel();
			};
			#endregion

			#region restart level
			// Hides the ad before resetting the level.
			this.FindButtonByID("btnRestart").OnClick += (s, e) =>
			{
				(theGame.activity as Exterminator.Activity).HideAd();
				theScene.ResetGame();
			};
			#endregion

			// Only Open changes button visibility after this, and only to hide, so the next button
			// stays hidden for this window instance.
			if (theScene.stageNo == "E" && theScene.levelNo == 21)
			{
				this.FindButtonByID("btnPlayNext").IsVisible = false;
			}

			// Eleven containers, all at zoom 0, so every row and the panel stay invisible until sa
			// animates them.
			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });

			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });

			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });

			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
			animContainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });

			// Runs a full collection, waits for finalizers, then collects again so objects
			// released by those finalizers are reclaimed as well.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
		}

		/// <summary>
		/// Checks bombs, then other items, then turrets, then tanks, and unlocks the first locked
		/// entry whose needed level is at or below PlayerData.Level. It returns true only when an
		/// unlock animation was started. Open uses that to skip its own ad check, because the
		/// animation's completion handler runs it instead.
		/// </summary>
		private bool PrepareLevelEarnedConditions()
		{
			int i;
			bool victoryStatus = false;

			for (i = 0; i < theGame.PlayerData.BombUnlockedState.Count; i++)
			{
				if (!theGame.PlayerData.BombUnlockedState[i] && theGame.PlayerData.Level >= theGame.PlayerData.BombNeededLevels[i])
				{
					// An entry with needed level 0 is unlocked with no animation. The scan of this
					// category stops there, but isItemEarned stays false, so the next category is
					// still checked.
					if (theGame.PlayerData.BombNeededLevels[i] == 0)
					{ 
						theGame.PlayerData.BombUnlockedState[i] = true;
						break;
					}

					//ANIMATE THE ITEM;
					isItemEarned = true;
					// Texture IDs are 1-based: index 0 maps to "bomb1".
					itemEarnedTexture = theGame.engineContent.FindTexureByID("bomb" + (i + 1).ToString());
					theGame.PlayerData.BombUnlockedState[i] = true;

					break;
				}
			}

			// Later categories are scanned only if no animated unlock happened, so at most one
			// item animates per level end.
			if (!isItemEarned)
			{ 
				for (i = 0; i < theGame.PlayerData.OtherUnlockedState.Count; i++)
				{
					if (!theGame.PlayerData.OtherUnlockedState[i] && theGame.PlayerData.Level >= theGame.PlayerData.OtherNeededLevels[i])
					{
						if (theGame.PlayerData.OtherNeededLevels[i] == 0)
						{ 
							theGame.PlayerData.OtherUnlockedState[i] = true;
							break;
						}

						//ANIMATE THE ITEM;
						isItemEarned = true;
						itemEarnedTexture = theGame.engineContent.FindTexureByID("extra" + (i + 1).ToString());						
						theGame.PlayerData.OtherUnlockedState[i] = true;

						break;
					}
				}
			}

			if (!isItemEarned)
			{
				for (i = 0; i < theGame.PlayerData.TurretUnlockStatus.Count; i++)
				{
					if (!theGame.PlayerData.TurretUnlockStatus[i] && theGame.PlayerData.Level >= theGame.PlayerData.TurretUnlockLevel[i])
					{						
						// Turrets, and tanks below, also get Level 1 when unlocked.
						if (theGame.PlayerData.TurretUnlockLevel[i] == 0)
						{ 
							theGame.PlayerData.TurretUnlockStatus[i] = true;
							theGame.PlayerData.Turrets[i].Level = 1;
							break;
						}

						//ANIMATE THE ITEM;
						isItemEarned = true;
						itemEarnedTexture = theGame.engineContent.FindTexureByID("turret" + (i + 1).ToString());						
						theGame.PlayerData.TurretUnlockStatus[i] = true;
						theGame.PlayerData.Turrets[i].Level = 1;

						break;
					}
				}
			}

			if (!isItemEarned)
			{
				for (i = 0; i < theGame.PlayerData.TankUnlockStatus.Count; i++)
				{
					if (!theGame.PlayerData.TankUnlockStatus[i] && theGame.PlayerData.Level >= theGame.PlayerData.TankUnlockLevel[i])
					{						
						if (theGame.PlayerData.TankUnlockLevel[i] == 0)
						{ 
							theGame.PlayerData.TankUnlockStatus[i] = true;
							theGame.PlayerData.Tanks[i].Level = 1;
							break;
						}

						//ANIMATE THE ITEM;
						isItemEarned = true;
						itemEarnedTexture = theGame.engineContent.FindTexureByID("tank" + (i + 1).ToString());						
						theGame.PlayerData.TankUnlockStatus[i] = true;
						theGame.PlayerData.Tanks[i].Level = 1;

						break;
					}
				}
			}

			// Navigation buttons are disabled until the overlay finishes. Restart stays enabled.
			if (isItemEarned)
			{
				// The ad check waits for the animation's end.
				victoryStatus = true;
				FindButtonByID("btnShop").IsEnabled = false;
				FindButtonByID("btnClose").IsEnabled = false;
				FindButtonByID("btnShop").IsEnabled = false;
				FindButtonByID("btnPlayNext").IsEnabled = false;

				this.FindButtonByID("btnRestart").OnClick += (s, e) =>
				{ 
					victoryStatus = true;
				};


				// Starts the sunburst and clears leftover elements so the overlay sequence starts
				// fresh.
				spriteSunBurst.PlayAnimation(theGame.engineContent.FindAnimationByID("sunburst"));
				sa_ItemEarned.Reset();				
				sa_ItemEarned.Elements.Clear();

				// Both containers start at the screen point (240, 300) where the item first
				// appears.
				animIContainer.Pos = new Vector2(240, 300);
				animIContainer.Zoom = 0.10f;

				animIContainer1.Pos = new Vector2(240, 300);
				animIContainer1.Zoom = 0.7f;

				// Scales the overlay up. The X components of StartPos and EndPos hold zoom values,
				// 0.2 to 1.0.
				sa_ItemEarned.Elements.Add(new AnimElement { Elemement = animIContainer, Speed = 0.35f, AnimationType = enumAnimType.atZoomOut, StartPos = new Vector2(0.2f, 0), EndPos = new Vector2(1.0f, 0), IsDone = false, IsFirstcontact = false });

				// Slides the item and sunburst from x 240 to x -100 at 600 per step unit.
				sa_ItemEarned.Elements.Add(new AnimElement { Elemement = animIContainer1, Speed = 600, AnimationType = enumAnimType.atRightToLeft, StartPos = new Vector2(240, 300), EndPos = new Vector2(-100, 300), IsDone = false });

				// Scales the overlay back down from 1.0 to 0, which hides the text, sunburst and
				// item.
				sa_ItemEarned.Elements.Add(new AnimElement { Elemement = animIContainer, Speed = 4, AnimationType = enumAnimType.atZoomIn, StartPos = new Vector2(1.0f, 0), EndPos = new Vector2(0.0f, 0), IsDone = false, IsFirstcontact = false });
				
				theGame.PlaySound(theGame.engineContent.FindSoundById("snd_condition").SoundEffect);
				// Centre pivot so the item scales around its middle; a 128x96 texture gives (64,
				// 48).
				originItemEarned = new Vector2(itemEarnedTexture.Width / 2f, itemEarnedTexture.Height / 2f);

				sa_ItemEarned.OnAnimationComplete -= (s, e) => { };
				// When the overlay ends, this hides it, re-enables the buttons and runs the ad
				// check that Open skipped.
				sa_ItemEarned.OnAnimationComplete += (s, e) =>
				{
					isItemEarned = false;

					FindButtonByID("btnShop").IsEnabled = true;
					FindButtonByID("btnClose").IsEnabled = true;
					FindButtonByID("btnShop").IsEnabled = true;
					FindButtonByID("btnPlayNext").IsEnabled = true;
					theGame.CheckInsAds();
				};
			}

			return victoryStatus;
		}

		/// <summary>
		/// Called when the level ends. The order matters: the bonus is read before SaveLevel marks
		/// the level passed, and PlayerData.Level is raised before the unlock scan that compares
		/// against it.
		/// </summary>
		public void Open(Boolean pIsVictory)		
		{
			// The scene's flag is set as well as this window's own IsVictory.
			theGame.advertlvlrnd++;
			theScene.IsVictorty = pIsVictory;

			if (!theGame.PlayerData.IsHasPurchase)
			{ 
				(theGame.activity as Exterminator.Activity).RefreshAd();
			}

			// Language-specific image, drawn only when there is a bonus.
			texture_c = theGame.engineContent.FindTexureByID("c_" + theGame.gameSetting.Lang);

			IsEnabled = true;
			IsVictory = pIsVictory;						
			coincollected = theScene.GetCoin();
		
			if (theScene.stageNo == "A" && theScene.levelNo == 1)
			{
				FindButtonByID("btnShop").IsVisible = false;
			}

			

			if (IsVictory)
			{
				#region
				// Makes the shadow and text colours match for the victory panel.
				tColorBlack = new Color(23, 25, 22);
				tColorWhite = tColorBlack;

				// The bonus is paid only on the first pass. SaveLevel runs later in Open, so this
				// check still sees the level as not yet passed.
				if (!theGame.gameSetting.IsLevelPassed(theScene.stageNo, theScene.levelNo))
				{
					// Integer halving of coins plus a stage bonus. For 41 coins on stage B: 350 +
					// 20 + 150 = 520. Stages other than B and C add 300.
					levelcompletebonus = 350 + Convert.ToInt32(coincollected / 2);

					if (theScene.stageNo == "B")
					{
						levelcompletebonus += 150;
					}
					else if (theScene.stageNo == "C")
					{
						levelcompletebonus += 200;
					}
					else
					{
						levelcompletebonus += 300;
					}

					// Moves the rounding difference into the bonus, so total comes out as
					// RoundCurrency(bonus + coins) while the coins row stays unchanged.
					int tottemp = Engine.Helper.MathHelper.RoundCurrency(levelcompletebonus + coincollected) - (levelcompletebonus + coincollected);

					levelcompletebonus = levelcompletebonus + tottemp;
				}

				// The victory layout moves the three lower buttons 7 pixels down.
				FindButtonByID("btnPlayNext").UpdatePositionY(FindButtonByID("btnPlayNext").GetPositionY() + 7);
				FindButtonByID("btnRestart").UpdatePositionY(FindButtonByID("btnRestart").GetPositionY() + 7);
				FindButtonByID("btnClose").UpdatePositionY(FindButtonByID("btnClose").GetPositionY() + 7);
				#endregion
			}
			else
			{ 
				FindButtonByID("btnPlayNext").IsVisible = false;
			}

			// On defeat or a replay, levelcompletebonus is 0, so total equals the coins collected.
			total = levelcompletebonus + coincollected;

			#region animations
			// The panel drops from y -300 to 250, rises to 190, then settles at 200. DrawScreen
			// reads this Y for the window.
			sa.Elements.Add(new AnimElement { Elemement = animContainer[10], AnimationType = enumAnimType.atTopToBottom, Speed = 2000, StartPos = new Vector2(28, -300), EndPos = new Vector2(28, 250), IsDone = false, IsFirstcontact = false });
						
			sa.Elements.Add(new AnimElement { Elemement = animContainer[10], AnimationType = enumAnimType.atBottomToTop, Speed = 1000, StartPos = new Vector2(28, 250), EndPos = new Vector2(28, 190), IsDone = false, IsFirstcontact = false });
			sa.Elements.Add(new AnimElement { Elemement = animContainer[10], AnimationType = enumAnimType.atBottomToTop, Speed = 800, StartPos = new Vector2(28, 190), EndPos = new Vector2(28, 200), IsDone = false, IsFirstcontact = false });

			// Each row's label, coin icon and number zoom to the final scales 0.8, 0.3 and 0.9.
			// The image at index 9 ends at 1.
			sa.Elements.Add(new AnimElement { Elemement = animContainer[0], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.8f, 0), IsDone = false, IsFirstcontact = false });
			sa.Elements.Add(new AnimElement { Elemement = animContainer[1], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.3f, 0), IsDone = false, IsFirstcontact = false });
			sa.Elements.Add(new AnimElement { Elemement = animContainer[2], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.9f, 0), IsDone = false, IsFirstcontact = false });

			sa.Elements.Add(new AnimElement { Elemement = animContainer[3], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.8f, 0), IsDone = false, IsFirstcontact = false });
			sa.Elements.Add(new AnimElement { Elemement = animContainer[4], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.3f, 0), IsDone = false, IsFirstcontact = false });
			sa.Elements.Add(new AnimElement { Elemement = animContainer[5], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.9f, 0), IsDone = false, IsFirstcontact = false });

			sa.Elements.Add(new AnimElement { Elemement = animContainer[6], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.8f, 0), IsDone = false, IsFirstcontact = false });
			sa.Elements.Add(new AnimElement { Elemement = animContainer[7], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.3f, 0), IsDone = false, IsFirstcontact = false });
			sa.Elements.Add(new AnimElement { Elemement = animContainer[8], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(0.9f, 0), IsDone = false, IsFirstcontact = false });
			sa.Elements.Add(new AnimElement { Elemement = animContainer[9], AnimationType = enumAnimType.atZoomIn, Speed = 190, StartPos = new Vector2(20, 0), EndPos = new Vector2(1, 0), IsDone = false, IsFirstcontact = false });

			// Container 6's Y sets the vertical position of the whole total row in DrawScreen.
			animContainer[6].Pos = new Vector2(110, 348);
			animContainer[7].Pos = new Vector2(275, 346);			
			animContainer[8].Pos = new Vector2(305, 340);

			// With no bonus row drawn, the total row slides up from 348 to 318 into its place.
			if (levelcompletebonus == 0)
			{
				sa.Elements.Add(new AnimElement { Elemement = animContainer[6], AnimationType = enumAnimType.atBottomToTop, Speed = 300, StartPos = new Vector2(0, 348), EndPos = new Vector2(0, 318), IsDone = false, IsFirstcontact = false });
			}
			else
			{
				// Raised only when a bonus was paid, that is on a first victory, before the unlock
				// scan reads it.
				theGame.PlayerData.Level += 1;
			}
			#endregion

			// Without an animated unlock, the ad check runs right away.
			if (!PrepareLevelEarnedConditions())
			{
				theGame.CheckInsAds();
			}

			// SetData runs after the unlock scan, so it also covers any unlock state changed
			// there.
			theGame.PlayerData.ApplyCoins(total);
			theGame.PlayerData.SetData();
			
			// Marks the level as passed, which makes the next Open of this level pay no bonus.
			theGame.gameSetting.SaveLevel(theScene.stageNo, theScene.levelNo, IsVictory);
			theGame.gameSetting.LastStage = theScene.stageNo;
			theGame.gameSetting.SaveSettings();

			#region set window;
			if (IsVictory)
			{
				texture_window = theGame.engineContent.FindTexureByID("wnd_window_vic");
			}
			else
			{
				texture_window = theGame.engineContent.FindTexureByID("wnd_window_wd");
			}
			#endregion
		}

		public override void LoadContent()
		{
			// Dim backdrop drawn at 70% opacity by DrawScreen.
			texture_backgr = theGame.engineContent.FindTexureByID("blankblack");
		}

		public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
		{
			// A window that is not open neither animates nor handles input.
			if (!IsEnabled) return;			


			// Both sequences advance before base.Update handles the buttons each frame.
			if (!sa.IsAnimationComplete)
			{				
				sa.Update(gameTime);
			}

			if (!sa_ItemEarned.IsAnimationComplete)
			{				
				sa_ItemEarned.Update(gameTime);
			}

			base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);			
		}

		public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(texture_backgr, Vector2.Zero, Color.White * 0.7f);
      
			// Fixed width and height; only Y follows the drop animation.
			spriteBatch.Draw(texture_window, new Rectangle(28, (int)animContainer[10].Pos.Y, 432, 303), Color.White);
		
			// The victory title sits 5 pixels higher.
			DrawingTools.DrawString(spriteBatch, theGame.font, IsVictory ? theGame.gameSetting.Language.MSG_VICTORY : theGame.gameSetting.Language.MSG_DEFEAT, new Rectangle(28, 217 - (IsVictory ? 5 : 0), 432, 30), Alignment.Center, tColorYellow, 1f);
			
			#region red
			// The one-pixel shadow pass is drawn only on defeat.
			if (!IsVictory)
			{
				spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_EARNED, new Vector2(110, 265), tColorBlack, 0f, Vector2.Zero, animContainer[0].Zoom, SpriteEffects.None, 0f);
			}
			spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_EARNED, new Vector2(109, 263), tColorWhite, 0f, Vector2.Zero, animContainer[0].Zoom, SpriteEffects.None, 0f);

			spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(305, 266), null, Color.White, 0f, Vector2.Zero, animContainer[1].Zoom, SpriteEffects.None, 0f);
			if (!IsVictory)
			{
				spriteBatch.DrawString(theGame.font, coincollected.ToString(), new Vector2(335, 260), tColorBlack, 0f, Vector2.Zero, animContainer[2].Zoom, SpriteEffects.None, 0f);
			}
			spriteBatch.DrawString(theGame.font, coincollected.ToString(), new Vector2(334, 259), tColorWhite, 0f, Vector2.Zero, animContainer[2].Zoom, SpriteEffects.None, 0f);
			#endregion
						
			#region blue
			// The bonus row and the image are drawn only when a bonus was paid.
			if (levelcompletebonus > 0)
			{
				spriteBatch.Draw(texture_c, new Vector2(90, 60), null, Color.White, 0f, Vector2.Zero, animContainer[9].Zoom, SpriteEffects.None, 0f);
				spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_LVLCOMP, new Vector2(109, 303), tColorWhite, 0f, Vector2.Zero, animContainer[3].Zoom, SpriteEffects.None, 0f);

				spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(305, 306), null, Color.White, 0f, Vector2.Zero, animContainer[4].Zoom, SpriteEffects.None, 0f);
				spriteBatch.DrawString(theGame.font, levelcompletebonus.ToString(), new Vector2(334, 299), tColorWhite, 0f, Vector2.Zero, animContainer[5].Zoom, SpriteEffects.None, 0f);
			}
			#endregion
 
			#region black
			if (!IsVictory)
			{
				spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_TOTAL, new Vector2(110, animContainer[6].Pos.Y - 3), tColorBlack, 0f, Vector2.Zero, animContainer[6].Zoom, SpriteEffects.None, 0f);
			}
			spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_TOTAL, new Vector2(109, animContainer[6].Pos.Y - 4), tColorWhite, 0f, Vector2.Zero, animContainer[6].Zoom, SpriteEffects.None, 0f);

			spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(305, animContainer[6].Pos.Y - 2), null, Color.White, 0f, Vector2.Zero, animContainer[7].Zoom, SpriteEffects.None, 0f);
			if (!IsVictory)
			{
				spriteBatch.DrawString(theGame.font, total.ToString(), new Vector2(335, animContainer[6].Pos.Y - 8), tColorBlack, 0f, Vector2.Zero, animContainer[8].Zoom, SpriteEffects.None, 0f);
			}
			spriteBatch.DrawString(theGame.font, total.ToString(), new Vector2(334, animContainer[6].Pos.Y - 7), tColorWhite, 0f, Vector2.Zero, animContainer[8].Zoom, SpriteEffects.None, 0f);
			#endregion

			// Buttons are drawn over the panel text but under the unlock overlay.
			base.DrawScreen(gameTime, spriteBatch);

			if (isItemEarned)
			{
				// The shadow text is drawn one pixel lower and to the right of the white text.
				// Both scale with the overlay zoom.
				DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_NEWITMUNLOCK, new Rectangle(0, 80, 480, 30), Alignment.Center, Color.Black, animIContainer.Zoom * 1);
				DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_NEWITMUNLOCK, new Rectangle(-1, 79, 480, 30), Alignment.Center, Color.White, animIContainer.Zoom * 1);
				// The sunburst is drawn at five times the overlay zoom behind the item, and both
				// follow animIContainer1's slide.
				spriteSunBurst.Draw(gameTime, spriteBatch, new Vector2(animIContainer1.Pos.X, animIContainer1.Pos.Y), SpriteEffects.None, animIContainer.Zoom * 5, 0f, originSunBurst, Color.White);
				spriteBatch.Draw(itemEarnedTexture, new Vector2(animIContainer1.Pos.X, animIContainer1.Pos.Y), null, Color.White, 0f, originItemEarned, animIContainer.Zoom, SpriteEffects.None, 0f);
			}
		}
	}
}
