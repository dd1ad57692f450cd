/*
 * Shows one stage's level-select map and starts the chosen level. The constructor maps the stage
 * letter to a localized title and decides whether the stage is locked. It renders the map and its
 * per-level decorations once into an off-screen texture, builds the 21 level buttons, and checks
 * whether the player has just earned an item. LoadContent adds the shop, buy-coins and close
 * buttons with their slide-in animation, and ActivateWindow rebuilds the map and buttons each time
 * the window returns. Update advances the screen animations, and DrawScreen draws the cached map,
 * the HUD, the marker for the current level and any item-unlock popup. Picking a level loads
 * content on a background thread behind a loading window, then removes every window except the new
 * world scene.
 */
using System;
using System.Collections.Generic;
using System.Threading;
 
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Engine;
using Engine.Window;
using Engine.Sprite;
using Engine.UI;
using Exterminator;


namespace Scenes
{
  /// <summary>
  /// A window holding one stage's 21-level map; the button list, activation and disposal come from
  /// BaseWindow.
  /// </summary>
  public class LevelMapSecene : BaseWindow
  {
    private string title;
    /// <summary>
    /// Background texture looked up as "stages_&lt;letter&gt;_map" and drawn first into
    /// renderTexture.
    /// </summary>
    private Texture2D texture_map;
    /// <summary>
    /// Composite of the map and its decorations, rebuilt by PrepareMap and disposed both there and
    /// in Dispose.
    /// </summary>
    private RenderTarget2D renderTexture;
    /// <summary>
    /// Marker texture drawn each frame at anContainer.Pos, above the current level's button.
    /// </summary>
    private Texture2D maphere;
    private string stagename;
    private Texture2D itemEarnedTexture;
    private Vector2 originItemEarned;
    /// <summary>
    /// Stays true while the unlock popup is showing; sa_ItemEarned's completion handler sets it
    /// back to false.
    /// </summary>
    private bool isItemEarned = false;
    private AnimationPlayer spriteSunBurst;
    /// <summary>
    /// When true, every level button is drawn with the locked image and disabled.
    /// </summary>
    private bool isstagelocked;
    private ScreenAnimation sa_ItemEarned = new ScreenAnimation();
    /// <summary>
    /// Drives the popup's zoom; animIContainer1 below drives its position.
    /// </summary>
    private AnimationObjectContainer animIContainer = new AnimationObjectContainer();
    private AnimationObjectContainer animIContainer1 = new AnimationObjectContainer();
    private Vector2 originSunBurst = new Vector2(62, 62);


    /// <summary>
    /// Top-left corners of the 21 level buttons in map space, where index i is level i+1.
    /// </summary>
    private Vector2[] btnPos = new Vector2[]{ new Vector2(35,535), new Vector2(134,570),new Vector2(241,586),new Vector2(356,572),       new Vector2(411,482),new Vector2(355,393),new Vector2(258,448),new Vector2(138,442),     new Vector2(46,378),new Vector2(118,299),new Vector2(230,288),new Vector2(337,279),     new Vector2(413,220),new Vector2(332,162),new Vector2(233,181),new Vector2(125,199),     new Vector2(37,170),new Vector2(76,95),new Vector2(179,76),new Vector2(282,75),      new Vector2(395,86)};


    /// <summary>
    /// Decoration position for each level of stage A, where Vector2.Zero means none because
    /// PrepareMap skips it; for example index 2 draws texture "A3" at (256,520), or "A3R" once
    /// level 3 has been played.
    /// </summary>
    private Vector2[] stageA_El = new Vector2[21]{ 
                      Vector2.Zero,Vector2.Zero,new Vector2(256,520),Vector2.Zero,//0-3
                      Vector2.Zero,Vector2.Zero,new Vector2(196,368),Vector2.Zero,//4-7
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,new Vector2(282,197),//8-11
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//12-15
                      Vector2.Zero,new Vector2( 3,30),Vector2.Zero,Vector2.Zero,//16-19
                      new Vector2(330,7)
                    };
    /// <summary>
    /// Same layout as stageA_El, for stage B; the tables for C, D and E follow the same pattern.
    /// </summary>
    private Vector2[] stageB_El = new Vector2[21]{ 
                      Vector2.Zero,new Vector2(100,480),Vector2.Zero,Vector2.Zero,//0-3
                      Vector2.Zero,new Vector2(387,312),Vector2.Zero,Vector2.Zero,//4-7
                      Vector2.Zero,new Vector2(32,240),Vector2.Zero,Vector2.Zero,//8-11
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//12-15
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//16-19
                      new Vector2(330,7)
                    };
    private Vector2[] stageC_El = new Vector2[21]{ 
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//0-3
                      Vector2.Zero,new Vector2(387,312),Vector2.Zero,Vector2.Zero,//4-7
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,new Vector2(282,197),//8-11
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//12-15
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//16-19
                      new Vector2(330,7)
                    };
    private Vector2[] stageD_El = new Vector2[21]{ 
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//0-3
                      new Vector2(310, 440),Vector2.Zero,Vector2.Zero,Vector2.Zero,//4-7
                      Vector2.Zero,new Vector2(32,240),Vector2.Zero,Vector2.Zero,//8-11
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//12-15
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//16-19
                      new Vector2(330,7)
                    };
    private Vector2[] stageE_El = new Vector2[21]{ 
                      new Vector2(16,582),Vector2.Zero,Vector2.Zero,new Vector2(295,495),//0-3
                      Vector2.Zero,new Vector2(330,318),Vector2.Zero,Vector2.Zero,//4-7
                      Vector2.Zero,new Vector2(32,240),Vector2.Zero,Vector2.Zero,//8-11
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//12-15
                      Vector2.Zero,Vector2.Zero,Vector2.Zero,Vector2.Zero,//16-19
                      new Vector2(330,7)
                    };
		/// <summary>
		/// Position holder for the current-level marker; PrepareLevelButtons places it and
		/// sa_yohere makes it bob.
		/// </summary>
		private AnimationObjectContainer anContainer;
		private AnimationPlayer spriteBurst;
		/// <summary>
		/// Top-left of the current level's button; while it is Vector2.Zero no burst is drawn.
		/// </summary>
		private Vector2 pos_burst;
		private ScreenAnimation sa_open = new ScreenAnimation();
		private ScreenAnimation sa_yohere = new ScreenAnimation();
		/// <summary>
		/// Gates sa_open in Update until its completion handler clears it.
		/// </summary>
		private bool _isopenanimation = true;

		private Vector2 originBurst = new Vector2(43.4f, 43.4f);
		private Texture2D texture_buycoins;
		/// <summary>
		/// Bobbing position that the buy-coins hint and its caption follow in DrawScreen.
		/// </summary>
		private AnimationObjectContainer anContainer_bc;
		private ScreenAnimation sa_bc = new ScreenAnimation ();

    public LevelMapSecene(GameEngine pTheGame, IServiceProvider pTheServiceProvider, string pStageName)
      : base(pTheGame, pTheServiceProvider)
    {
      stagename = pStageName;
			// Music is turned down while the map is shown; PlayLevel lowers it further to 0.16.
			theGame.MusicVolume (0.2f);
			int lanind=Language.GetLangIndex (theGame.gameSetting.Lang);
			// Column in Language.STAGENAMES: B=1, C=2, D=3, E=4, and A or any other letter gives
			// 0, so "D" reads STAGENAMES[lanind,3].
			int stgind = 0;
			if (pStageName == "B") {
				stgind=1;
			} else if (pStageName == "C") {
				stgind=2;
			} else if (pStageName == "D") {
				stgind=3;
			} else if (pStageName == "E") {
				stgind=4;
			}
			title = Language.STAGENAMES [lanind, stgind];
      texture_map = theGame.engineContent.FindTexureByID("stages_" + stagename+"_map");
			// Stage A is never locked; any other stage opens only once level 21 of the stage
			// before it is passed, so "C" needs IsLevelPassed("B",21).
			isstagelocked = false;
			if (pStageName != "A") {
				isstagelocked = true;
				string pre_stage = "";
				if (pStageName == "B") {
					pre_stage = "A";
				} else if (pStageName == "C") {
					pre_stage = "B";
				} else if (pStageName == "D") {
					pre_stage = "C";
				} else if (pStageName == "E") {
					pre_stage = "D";
				}
				if (theGame.gameSetting.IsLevelPassed (pre_stage, 21)) {
					isstagelocked = false;
				}
			}
			// PrepareMap needs texture_map, which is set above, and PrepareLevelButtons needs
			// isstagelocked, so this order matters.
			PrepareMap ();
			maphere = theGame.engineContent.FindTexureByID ("hud_yah");
			spriteBurst.PlayAnimation (theGame.engineContent.FindAnimationByID ("sunburst"));
      PrepareLevelButtons();
      PrepareLevelEarnedConditions();
    }

    /// <summary>
    /// Unlocks at most one item per call by scanning bombs, then other items, turrets and tanks;
    /// each loop breaks on its first match and later groups are skipped once isItemEarned is set.
    /// For example, at Level 5 with bomb needs [3,6] and states [true,false], no bomb qualifies
    /// because 6 &gt; 5, so the other items are checked next.
    /// </summary>
    private void PrepareLevelEarnedConditions()
    {
      //bomb
      for (int i = 0; i < theGame.PlayerData.BombUnlockedState.Count; i++)
      {
        if (!theGame.PlayerData.BombUnlockedState[i] && theGame.PlayerData.Level >= theGame.PlayerData.BombNeededLevels[i])
        {
          isItemEarned = true;
          itemEarnedTexture = theGame.engineContent.FindTexureByID("bomb" + (i + 1).ToString());
          theGame.PlayerData.BombUnlockedState[i] = true;
          break;
        }
      }
      //otheritem
      if (!isItemEarned)
      {
        for (int i = 0; i < theGame.PlayerData.OtherUnlockedState.Count; i++)
        {
          if (!theGame.PlayerData.OtherUnlockedState[i] && theGame.PlayerData.Level >= theGame.PlayerData.OtherNeededLevels[i])
          {
            isItemEarned = true;
            itemEarnedTexture = theGame.engineContent.FindTexureByID("extra" + (i + 1).ToString());
            theGame.PlayerData.OtherUnlockedState[i] = true;
            break;
          }
        }
      }
      //turret
      if (!isItemEarned)
      {
        for (int i = 0; i < theGame.PlayerData.TurretUnlockStatus.Count; i++)
        {
          // Turrets and tanks also need an unlock level above 0, so a level of 0 is never unlocked
          // here; bombs and other items have no such check.
          if (!theGame.PlayerData.TurretUnlockStatus[i] && theGame.PlayerData.TurretUnlockLevel[i] > 0 &&  theGame.PlayerData.Level >= theGame.PlayerData.TurretUnlockLevel[i])
          {
            isItemEarned = true;
            itemEarnedTexture = theGame.engineContent.FindTexureByID("turret" + (i +1).ToString());
            theGame.PlayerData.TurretUnlockStatus[i] = true;
            // A newly unlocked turret starts at level 1, and a tank is handled the same way below.
            theGame.PlayerData.Turrets[i].Level = 1;
            break;
          }
        }
      }
      //tank
      if (!isItemEarned)
      {
        for (int i = 0; i < theGame.PlayerData.TankUnlockStatus.Count; i++)
        {
          if (!theGame.PlayerData.TankUnlockStatus[i] && theGame.PlayerData.TankUnlockLevel[i] > 0 && theGame.PlayerData.Level >= theGame.PlayerData.TankUnlockLevel[i])
          {
            isItemEarned = true;
            itemEarnedTexture = theGame.engineContent.FindTexureByID("tank" + (i + 1).ToString());
            theGame.PlayerData.TankUnlockStatus[i] = true;
            theGame.PlayerData.Tanks[i].Level = 1;
            break;
          }
        }
      }
      if (isItemEarned)
      {
        // SetData is reached only when one of the unlock flags above has changed.
        theGame.PlayerData.SetData();
        spriteSunBurst.PlayAnimation(theGame.engineContent.FindAnimationByID("sunburst"));
        sa_ItemEarned.Reset();
        sa_ItemEarned.Elements.Clear();
        // Both containers start at (240,300), the centre used for the popup.
        animIContainer.Pos = new Vector2(240, 300);
        animIContainer.Zoom = 0.1f;
        animIContainer1.Pos = new Vector2(240, 300);
        animIContainer1.Zoom = 0.7f;
        // The three elements zoom animIContainer from 0.2 up to 1, slide animIContainer1 from x
        // 240 to -100, and zoom animIContainer back to 0; DrawScreen scales the text, sunburst and
        // item with animIContainer.Zoom.
        sa_ItemEarned.Elements.Add(new AnimElement() { Elemement = animIContainer, Speed = 0.35f, AnimationType = enumAnimType.atZoomOut, StartPos = new Vector2(0.2f, 0), EndPos = new Vector2(1, 0), IsDone = false , IsFirstcontact=false});
        sa_ItemEarned.Elements.Add(new AnimElement() { Elemement = animIContainer1, Speed = 600, AnimationType = enumAnimType.atRightToLeft, StartPos = new Vector2(240, 300), EndPos = new Vector2(-100, 300), IsDone = false });
        sa_ItemEarned.Elements.Add(new AnimElement() { Elemement = animIContainer, Speed = 4, AnimationType = enumAnimType.atZoomIn, StartPos = new Vector2(1,0), EndPos = new Vector2(0, 0), IsDone = false, IsFirstcontact = false });
        theGame.PlaySound(theGame.engineContent.FindSoundById("snd_condition").SoundEffect);
        // A centred origin makes the item draw centred on animIContainer1's position.
        originItemEarned = new Vector2(itemEarnedTexture.Width / 2f, itemEarnedTexture.Height / 2f);
        sa_ItemEarned.OnAnimationComplete -= (s, e) => { return; };
        // Clearing the flag on completion stops DrawScreen from drawing the popup.
        sa_ItemEarned.OnAnimationComplete += (s, e) => { isItemEarned = false; };
      }
    }



    /// <summary>
    /// Draws the map once into a 480x800 target so that DrawScreen blits a single texture per
    /// frame.
    /// </summary>
    private void PrepareMap()
    {
      // The old target is disposed first because ActivateWindow calls this method again.
      if (renderTexture != null)
      {
        renderTexture.Dispose();
      }
      renderTexture = null;
      theGame.GraphicsDevice.Clear(Color.Transparent);
      renderTexture = new RenderTarget2D(theGame.GraphicsDevice, 480, 800, false, SurfaceFormat.Color, DepthFormat.None);
      theGame.GraphicsDevice.SetRenderTarget(renderTexture);
      theGame.GraphicsDevice.Clear(Color.Transparent);
      Vector2[] pentity = null;
      // An unknown stage letter leaves pentity null, so only the background is drawn.
      if (stagename == "A")
      {
        pentity = stageA_El;
      }
      else if (stagename == "B")
      {
        pentity = stageB_El;
      }
      else if (stagename == "C")
      {
        pentity = stageC_El;
      }
      else if (stagename == "D")
      {
        pentity = stageD_El;
      }
      else if (stagename == "E")
      {
        pentity = stageE_El;
      }


      theGame.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
      theGame.GraphicsDevice.BlendState = BlendState.AlphaBlend;
      using (SpriteBatch batch = new SpriteBatch(theGame.GraphicsDevice))
      {
        batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
				batch.Draw(texture_map, Vector2.Zero,Color.White);
        if (pentity != null)
        {
          for (int i = 0; i < pentity.Length; i++)
          {
            Vector2 p = pentity[i];
            if (p != Vector2.Zero)
            {
              // The texture name is stage letter plus level number, with "R" added once that level
              // has been played.
              batch.Draw(theGame.engineContent.FindTexureByID(stagename + (i + 1).ToString()+(theGame.gameSetting.IsLevelPlayed(stagename,i+1)?"R":"")), p, Color.White);
            }
          }
        }
        batch.End();
      }
      // Restores the back buffer; without this, later drawing would go into renderTexture.
      theGame.GraphicsDevice.SetRenderTarget(null);

    }

  

    public override void LoadContent()
    {
			texture_buycoins = theGame.engineContent.FindTexureByID ("hud_buycoinsdw");
			var snd_click = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

      // Buttons are created below y 800, and sa_open slides each of them up to y 645.
      AddUIButtonComponent(new Engine.UI.Button("btnShop", theGame, new Rectangle(34, 935, 76, 77),
        theGame.engineContent.FindTexureByID("button_goshop"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, snd_click) { IsZoomAnim = true });

			AddUIButtonComponent(new Engine.UI.Button("btnBuyCoin", theGame, new Rectangle(368, 965, 76, 77),
				theGame.engineContent.FindTexureByID("button_buycoin"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, snd_click) { IsZoomAnim = true });

      AddUIButtonComponent(new Engine.UI.Button("btnClose", theGame, new Rectangle(204, 965, 76, 77),
        theGame.engineContent.FindTexureByID("button_close"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, snd_click) );

      // Close hides and removes this window, re-shows the BaseWindow stored in Data if there is
      // one, then disposes.
      FindButtonByID("btnClose").OnClick += (s, e) =>
      {
        IsVisible = false;
        IsEnabled = false;
        theGame.Windows.Remove(this);
        if (Data != null && Data is BaseWindow)
        {
          (Data as BaseWindow).IsEnabled = true;
          (Data as BaseWindow).IsVisible = true;
        }
        Dispose();
      };

			// Passes this window as Data, the same field btnClose uses to restore a caller.
			FindButtonByID("btnShop").OnClick += (s, e) =>
				{
					DeactivateWindow(false);
					theGame.Windows.Add(new ShopMainScene(theGame, theServiceProvide) { ID = "shop", Data = this });
				};

			FindButtonByID("btnBuyCoin").OnClick += (s, e) =>
			{
				DeactivateWindow(false);
				theGame.Windows.Add(new Scenes.Shop.ShopCoinScene(theGame, theServiceProvide) { ID = "shopcoin", Data = this });
			};

			sa_open.Elements.Add (new AnimElement () {
				Elemement = FindButtonByID ("btnShop"),
				AnimationType = enumAnimType.atBottomToTop,
				Speed = 2800,
				StartPos = Vector2.Zero,
				EndPos = new Vector2 (34, 645),
				IsDone = false
			});
			sa_open.Elements.Add (new AnimElement () {
				Elemement = FindButtonByID ("btnClose"),
				AnimationType = enumAnimType.atBottomToTop,
				Speed = 2800,
				StartPos = Vector2.Zero,
				EndPos = new Vector2 (204, 645),
				IsDone = false
			});

			sa_open.Elements.Add (new AnimElement () {
				Elemement = FindButtonByID ("btnBuyCoin"),
				AnimationType = enumAnimType.atBottomToTop,
				Speed = 2800,
				StartPos = Vector2.Zero,
				EndPos = new Vector2 (368, 645),
				IsDone = false
			});
			sa_open.OnAnimationComplete += (s, e) => {
				_isopenanimation = false;
			};

			(theGame.activity as Activity).HideAd ();

			// The buy-coins hint starts at (310,730) and bobs 8 px upward in a loop.
			anContainer_bc = new AnimationObjectContainer ();
			anContainer_bc.Pos = new Vector2 (310, 730);
			sa_bc.Elements.Add (new AnimElement () {Elemement = anContainer_bc ,
				Speed = 20 ,AnimationType = enumAnimType.atBottomToTop, StartPos = anContainer_bc.Pos, EndPos= anContainer_bc.Pos - new Vector2(0,8) , IsDone = false , IsLoop =true , IsReverse = false, IsFirstcontact = false} );
    }

		/// <summary>
		/// Rebuilds the map and the buttons before base activation so that played and passed states
		/// are current when the window is shown again.
		/// </summary>
		public override void ActivateWindow ()
		{
			PrepareMap ();
			PrepareLevelButtons ();
			base.ActivateWindow ();
		}


    /// <summary>
    /// Removes the previous level buttons, which are tagged with Data "X", and creates all 21
    /// again.
    /// </summary>
    private void PrepareLevelButtons()
    {
      string imgName = "";
      bool iscontinue = true;
      // Removing while indexing forward can skip the next entry, so the scan repeats until a full
      // pass removes nothing.
      while (iscontinue)
      {
        iscontinue = false;
        for (int i = 0; i < UIComponents.Count; i++)
        {
          // The cast assumes every UI component is a Button.
          Button dummyButton = (Button)UIComponents[i];
          if (dummyButton.Data != null && dummyButton.Data.ToString() == "X")
          {
            iscontinue = true;
            RemoveUIButtonComponent(dummyButton);
            dummyButton.Dispose();
          }
        }
      }
			if (anContainer != null) {
				anContainer = null;
			}
			pos_burst = Vector2.Zero;
			anContainer = new AnimationObjectContainer ();
			var snd_click = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

      // Locked stage gives the locked image; passed gives the passed image; otherwise level 1, or
      // a level whose predecessor is passed, becomes the taller "here" button that holds the
      // marker and burst. For example, with levels 1–3 passed, i=3 is "here" because
      // IsLevelPassed(stage,3) is true.
      for (int i = 0; i < 21; i++)
      {
        Vector2 pos = btnPos[i];
        Vector2 size = new Vector2(35, 35);
        var isUnlocked = false;
        if(isstagelocked)
        {
          imgName = "button_levelunlock";
        }
        else if (theGame.gameSetting.IsLevelPassed(stagename, i+1))
        {
          //done
          imgName = "button_levelpassed";
          isUnlocked = true;
        }
				else if (i==0) {
					isUnlocked = true;
					imgName = "button_levelhere";
					size = new Vector2 (35, 49);
					// Each "here" button overwrites the marker position, so the last one in the
					// loop wins.
					anContainer.Pos = new Vector2 ((int)pos.X, (int)pos.Y);
					pos_burst = pos;
				}
				else if (theGame.gameSetting.IsLevelPassed(stagename, i))
        {
          isUnlocked = true;
          imgName = "button_levelhere";
          size = new Vector2(35, 49);
          anContainer.Pos = new Vector2((int)pos.X, (int)pos.Y);
          pos_burst = pos;
        }
        else
        {
          imgName = "button_levelunlock";
        }

        AddUIButtonComponent(new Engine.UI.Button("btnlevel_" + (i + 1).ToString(), theGame, new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y),
          theGame.engineContent.FindTexureByID(imgName), theGame.font, null, new Rectangle(0, 0, 0, 0), 1f, Color.Black, Color.Transparent, Alignment.Center, false, snd_click)
        {
          // Data2 carries the level number that the click handler passes to PlayLevel, and Data
          // "X" marks the button for removal on the next rebuild.
          Data2 = i + 1,
          Data = "X",
					IsEnabled = isUnlocked,
        });
        var btn = FindButtonByID("btnlevel_" + (i + 1).ToString());
        // Only unlocked-looking buttons get a number caption, with its shadow offset by 1 px.
        if (imgName != "button_levelunlock")
        {
          btn.Caption = (i + 1).ToString();
          btn.CaptionPosition = new Rectangle(0, 0, 36, 31);
          btn.captionShadowPosition = new Rectangle(btn.CaptionPosition.Left + 1, btn.CaptionPosition.Top + 1, btn.CaptionPosition.Width, btn.CaptionPosition.Height);
          btn.CaptionSize = 0.54f;
        }
        btn.OnClick += (s, e) => { PlayLevel((int)(s as Button).Data2); };
      }
			sa_yohere.Elements.Clear ();
			// The marker sits 5 px left of and 50 px above the current button's corner, then bobs
			// 10 px upward in a loop.
			anContainer.Pos -= new Vector2 (5, 50);
			sa_yohere.Elements.Add (new AnimElement () {
				Elemement = anContainer,
				Speed = 20,
				AnimationType = enumAnimType.atBottomToTop,
				StartPos = anContainer.Pos,
				EndPos = anContainer.Pos - new Vector2 (0, 10),
				IsDone = false,
				IsLoop=true,
				IsReverse=false,
				IsFirstcontact=false
			});
    }


    /// <summary>
    /// Leaves the map for a level: content is reloaded for the stage on a worker thread, and every
    /// change to the window list is posted to the UI thread.
    /// </summary>
    private void PlayLevel(int leveln)
    {
			if (!theGame.PlayerData.IsHasPurchase) {
				(theGame.activity as Activity).RefreshAd ();
			}
      DeactivateWindow(false);
      // All loaded content is disposed before LoadLeads loads for this stage; LoadContents follows
      // on the worker thread.
      theGame.engineContent.DisposeAll();
      theGame.engineContent.LoadLeads(theGame, false,stagename);
			theGame.MusicVolume (0.16f);
			new Thread (delegate() {
				LoadingWindow w = new LoadingWindow (theGame, theServiceProvide, theGame.engineContent.FindTexureByID ("stages_" + stagename),theGame.engineContent.FindAnimationByID ("wait_red"));
				w.ID = "waiter";
				w.isShowMessages = true;
				w.MessageString = theGame.gameSetting.Language.MSG_LOADING;
				// The loading window is added through RunOnUiThread so the window list is changed
				// only on the UI thread.
				Game.Activity.RunOnUiThread(new Action(() => theGame.Windows.Add (w)));
				theGame.engineContent.LoadContents (theGame, false);
				theGame.texture_hudcoin = theGame.engineContent.FindTexureByID ("hud_coin");
				theGame.texture_hudlevel = theGame.engineContent.FindTexureByID ("hud_level");
				// The world scene receives this window as Data and the ad is hidden once the scene
				// has been added.
				Game.Activity.RunOnUiThread(new Action(() => {
					theGame.Windows.Add (new Scenes.WorldScene (theGame, theServiceProvide, stagename, leveln) { ID = "worldlevel", Data = this });
					(theGame.activity as Activity).HideAd ();
				}));
				GC.Collect ();
				// Queued after the scene, so the loader goes only once the scene is in the list.
				Game.Activity.RunOnUiThread(new Action(() => {
				w.IsVisible = false;
				w.IsEnabled = false;
				theGame.Windows.Remove (w);
				w.Dispose ();
				w = null;
				// Removes and disposes every window except "worldlevel", including this map; each
				// removal changes the list, so the scan restarts after each one and null entries
				// are removed too.
				bool cn = true;
				while (cn) {
					cn = false;
					for (int i = 0; i < theGame.Windows.Count; i++) {
						if (theGame.Windows [i] != null) {
							if (theGame.Windows [i].ID != "worldlevel") {
								cn = true;
								var m = theGame.Windows [i];
								theGame.Windows.Remove (m);
								m.Dispose ();
								m = null;
								break;
							}
						} else {
							cn = true;
							theGame.Windows.Remove (theGame.Windows [i]);
							break;
						}
					}
				}
				}));
				GC.Collect ();
			}).Start ();
    }

    /// <summary>
    /// Releases the render target before base disposal.
    /// </summary>
    public override void Dispose()
    {
      if (renderTexture != null) renderTexture.Dispose();
      base.Dispose();
    }

    /// <summary>
    /// Each animation runs only while it is needed: sa_open until it completes, the popup until it
    /// is complete, and the bobbing animations while their containers exist.
    /// </summary>
    public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
    {
			if (_isopenanimation) {
				sa_open.Update (gameTime);
			}
			if (anContainer != null) {
				sa_yohere.Update (gameTime);
			}
			if (!sa_ItemEarned.IsAnimationComplete) {
				sa_ItemEarned.Update (gameTime);
			}
			if (anContainer_bc != null) {
				sa_bc.Update (gameTime);
			}
      base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
    }

    /// <summary>
    /// Draws nothing until PrepareMap has created the render target.
    /// </summary>
    public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
    {
			if (renderTexture == null) {
				return;
			}
			// theGame.globalTransformation applies to everything drawn in this batch.
			spriteBatch.Begin (SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null,null, null, theGame.globalTransformation);
      
			spriteBatch.Draw(renderTexture,Vector2.Zero,Color.White);
			theGame.Draw_HudInfo ();

			if (pos_burst != Vector2.Zero) {
				spriteBurst.Draw (gameTime,spriteBatch, pos_burst+new Vector2(2,2), SpriteEffects.None, 0.7f, 0, originBurst, Color.White);
			}
      // Buttons are drawn over the map and under the hint, marker and popup.
      base.DrawScreen(gameTime, spriteBatch);
			spriteBatch.Draw (texture_buycoins, new Vector2 (310, anContainer_bc.Pos.Y), Color.White);
			DrawingTools.DrawString (spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_BUYCOINS, new Rectangle (308, (int)(anContainer_bc.Pos.Y) +16, 120, 30), Alignment.Center, Color.Black, 0.44f);

			spriteBatch.Draw (maphere, anContainer.Pos, Color.White);
			if (isItemEarned)
			{
				// The text is drawn twice, black then white with a 1 px offset, as a shadow, and
				// its size follows animIContainer.Zoom.
				DrawingTools.DrawString (spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_NEWITMUNLOCK, new Rectangle (0, 80, 480, 30), Alignment.Center, Color.Black, animIContainer.Zoom * 1);
				DrawingTools.DrawString (spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_NEWITMUNLOCK, new Rectangle (-1, 79, 480, 30), Alignment.Center, Color.White, animIContainer.Zoom * 1);
				// The sunburst is scaled at five times the item's zoom, so at zoom 1 it is drawn
				// at scale 5 behind the item.
				spriteSunBurst.Draw(gameTime, spriteBatch, new Vector2(animIContainer1.Pos.X, animIContainer1.Pos.Y), SpriteEffects.None, animIContainer.Zoom * 5, 0, originSunBurst, Color.White);
				spriteBatch.Draw(itemEarnedTexture, new Vector2(animIContainer1.Pos.X, animIContainer1.Pos.Y), null, Color.White, 0, originItemEarned, animIContainer.Zoom, SpriteEffects.None, 0);			
			}
			spriteBatch.End ();
    }
  }

}
