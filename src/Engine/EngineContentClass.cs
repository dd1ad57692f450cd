/*
 * Keeps an in-memory registry of game assets keyed by string IDs: textures, sound effects, sprite
 * animations, sprite fonts and physics outlines, each held as wrapper objects in its own list.
 * LoadLeads loads a small early set: the menu background, optional stage images, a wait animation,
 * and the default font, which it also hands to the game. LoadContents appends either the menu and
 * shop set or the gameplay set depending on its flag, and queues part of each set on the Android
 * UI thread. Other code fetches assets through the Find methods, which return the first entry
 * whose ID matches. DisposeAll releases everything and unloads the game's ContentManager, so a
 * load method must have run first to set the game reference.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Engine.Sprite;
using Engine.Farseer;

namespace Engine
{
    /// <summary>
    /// All asset lists are instance fields that start out empty, so a fresh instance finds nothing
    /// until a load method has run. Nothing here removes a single entry; only DisposeAll empties
    /// the lists, and it empties all of them together.
    /// </summary>
    public class EngineContentClass
    {
        /// <summary>
        /// Assigned at the start of LoadLeads and LoadContents and never cleared. The delegates
        /// queued on the UI thread and DisposeAll both read it through theGame.Content, so it must
        /// be set before either of them runs; otherwise DisposeAll throws NullReferenceException on
        /// its final Unload call.
        /// </summary>
        public GameEngine theGame;
        /// <summary>
        /// Texture registry. Nothing checks IDs for uniqueness, and several paths add the same ID.
        /// For example, "blankblack", "ico_coin" and "turret1" are added again when both
        /// LoadContents branches run on one instance, and "stages_A" comes from both LoadLeads and
        /// the UI branch. FindTexureByID returns whichever of these entries was added first.
        /// </summary>
        public List<TextureContentClass> textures = new List<TextureContentClass>();
        /// <summary>
        /// Sound registry. It is read through FindSoundById, which returns the wrapper rather than
        /// the SoundEffect itself, so callers reach the sound through the wrapper's SoundEffect
        /// field.
        /// </summary>
        public List<SoundEffectContentClass> soundEffects = new List<SoundEffectContentClass>();
        /// <summary>
        /// Animation registry. Entries wrap Sprite.Animation objects built around textures loaded
        /// through theGame.Content. The engine branch also reads each plane animation's Texture to
        /// trace that plane's physics outline.
        /// </summary>
        public List<AnimationContentClass> animations = new List<AnimationContentClass>();
        /// <summary>
        /// Font registry. LoadLeads adds its only entry, and the same font object is also stored in
        /// the game's font field.
        /// </summary>
        public List<SpriteFontContentClass> spriteFonts = new List<SpriteFontContentClass>();
        /// <summary>
        /// Physics outline registry. Each entry stores what PhysicHelper.GetVercitiesFromImage
        /// returned for one image, together with the Camera.Instance.CompoundPolygonOrigin value
        /// read just after that call. Entry IDs match the source texture or animation ID, except
        /// "soldier_para", which is traced from the texture registered as "soldier_1_para".
        /// </summary>
        public List<VerticiesContentClass> verticies = new List<VerticiesContentClass>();

        /// <summary>
        /// Scans textures from front to back and returns the Texture2D of the first entry whose ID
        /// equals id. String == is an ordinal, case-sensitive comparison, so "Jeep" does not match
        /// "jeep". When nothing matches, including when the list is empty, it returns null rather
        /// than throwing. When "turret1" has been added by both LoadContents branches, the entry
        /// added earlier wins.
        /// </summary>
        public Texture2D FindTexureByID(string id)
        {
            for (int i = 0; i < textures.Count; i++)
            {
                // Null slots are skipped, so a null element cannot throw here. The class itself
                // never stores null in this list.
                if (textures[i] != null)
                {
                    if (textures[i].ID == id)
                    {
                        return textures[i].Texture;
                    }
                }
            }

            // Callers that pass this result straight on, as the outline code in LoadContents does
            // with FindTexureByID("jeep"), receive null from here rather than an exception.
            return null;
        }

        /// <summary>
        /// Uses the same first-match, null-skipping scan as FindTexureByID, but over animations. It
        /// returns the Sprite.Animation reference itself, so every caller asking for the same ID
        /// gets the one shared object stored in the registry.
        /// </summary>
        public Engine.Sprite.Animation FindAnimationByID(string id)
        {
            for (int i = 0; i < animations.Count; i++)
            {
                if (animations[i] != null)
                {
                    if (animations[i].ID == id)
                    {
                        return animations[i].Animation;
                    }
                }
            }

            // When nothing matches, the result is null. The plane outline lines in LoadContents
            // read .Texture on this result, so each one depends on its plane animation having been
            // added earlier in the same delegate.
            return null;
        }

        /// <summary>
        /// Uses List.Find, which returns the first matching element, or null when none matches.
        /// Unlike the loop-based finders it does not skip null slots, because the lambda reads x.ID
        /// on every element. That works only because this class never stores null in soundEffects.
        /// </summary>
        public SoundEffectContentClass FindSoundById(string id)
        {
            return soundEffects.Find(x => x.ID == id);
        }

        /// <summary>
        /// Precondition: id must already be registered. List.Find returns null when nothing
        /// matches, and reading .Font on that null throws NullReferenceException instead of
        /// returning null as the texture finder does. After DisposeAll the list is empty, so every
        /// call throws until LoadLeads has run again.
        /// </summary>
        public SpriteFont FindSpriteFontByID(string id)
        {
            return (spriteFonts.Find(x => x.ID == id)).Font;
        }

        /// <summary>
        /// Returns the whole wrapper, so the caller gets both the traced vertices and the origin
        /// saved with them. It uses the same first-match scan that skips null slots as
        /// FindTexureByID.
        /// </summary>
        public VerticiesContentClass FindVerticesById(string id)
        {
            for (int i = 0; i < verticies.Count; i++)
            {
                if (verticies[i] != null)
                {
                    if (verticies[i].ID == id)
                    {
                        return verticies[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Appends the early assets: the menu background, four stage images when a stage code is
        /// given, the "wait_red" animation and the game's default font. Each call appends again, so
        /// two calls register each ID twice. Because ContentManager caches by asset name, both
        /// entries then point at the same texture instance.
        /// </summary>
        public void LoadLeads(GameEngine pTheGame, bool pForUI, string pStageNo)
        {
            // Stored before anything is loaded, so DisposeAll can unload through theGame.Content
            // even if this is the only load method that ever ran on the instance.
            theGame = pTheGame;

            // TextureContent creation
            textures.Add(new TextureContentClass() { ID = "menubackgr", Texture = pTheGame.Content.Load<Texture2D>(@"Backgrounds/menubackgr") });

            // An empty stage code skips the stage images entirely. With pStageNo "B", the four IDs
            // become "stages_B", "stagescene_B", "stagescene2_B" and "stagescene3_B", loaded from
            // stage, scene, scene2 and scene3 under Backgrounds/Stages/B.
            if (pStageNo != "")
            {
                // Each ID is a fixed prefix plus the stage code, so lookups elsewhere must build
                // exactly the same string. The asset path uses the code as a folder name, and
                // ContentManager.Load throws if that folder lacks any of the four assets.
                textures.Add(new TextureContentClass() { ID = "stages_" + pStageNo, Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/" + pStageNo + "/stage") });
                textures.Add(new TextureContentClass() { ID = "stagescene_" + pStageNo, Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/" + pStageNo + "/scene") });
                textures.Add(new TextureContentClass() { ID = "stagescene2_" + pStageNo, Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/" + pStageNo + "/scene2") });
                textures.Add(new TextureContentClass() { ID = "stagescene3_" + pStageNo, Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/" + pStageNo + "/scene3") });
            }

            // AnimationContent creation
            animations.Add(new AnimationContentClass() { ID = "wait_red", Animation = new Sprite.Animation(pTheGame.Content.Load<Texture2D>(@"Sprite/UI/wait_red"), 0.1f, true) });

            // Fonts
            spriteFonts.Add(new SpriteFontContentClass() { ID = "Impact_52", Font = pTheGame.Content.Load<SpriteFont>("Fonts/Impact_26") });
            // Must come after the Add above, because FindSpriteFontByID throws when the ID is
            // absent. From here on, the game's font field and the registry entry hold the same
            // SpriteFont object.
            pTheGame.font = FindSpriteFontByID("Impact_52");
        }

        /// <summary>
        /// Appends one of two asset sets. With pForUI true it loads the menu, shop, map and flag
        /// images plus a few UI sounds; otherwise it loads the gameplay textures, animations,
        /// sounds and physics outlines. Nothing is cleared first, so repeated calls, or calls with
        /// both flag values on one instance, leave duplicate IDs that the finders resolve by first
        /// match. Part of each set is loaded inside a delegate given to
        /// Game.Activity.RunOnUiThread. That call runs the delegate at once when already on the
        /// Android UI thread; otherwise it queues it, and this method does not wait.
        /// </summary>
        public void LoadContents(GameEngine ptheGame, bool pForUI)
        {
            // Assigned before anything else, because both branches and the queued delegates, which
            // may run after this method returns, all load through theGame.Content.
            theGame = ptheGame;

            // ######################################################################################
            // ###################################### FOR UI ########################################
            // ######################################################################################
            if (pForUI)
            {
                // These UI textures load synchronously on the calling thread. Each ID maps to one
                // asset path, and lookups must use the ID, not the path.
                textures.Add(new TextureContentClass() { ID = "title", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/title") });
                textures.Add(new TextureContentClass() { ID = "blank", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/blank") });
                textures.Add(new TextureContentClass() { ID = "dgpanel", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/dgpanel") });
                textures.Add(new TextureContentClass() { ID = "dgbox", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/dgbox") });
                textures.Add(new TextureContentClass() { ID = "hint", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/hint") });
                textures.Add(new TextureContentClass() { ID = "ico_coin", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/ico_coin") });

                // Everything inside this delegate is registered only when the Android UI thread
                // runs it. If LoadContents was called from another thread, the "title" outline and
                // the three sounds may not be registered yet when this method returns. Until then,
                // FindSoundById("snd_click") returns null.
                Game.Activity.RunOnUiThread(delegate
                {
                    // Loads "Backgrounds/title" again instead of calling FindTexureByID("title").
                    // ContentManager caches by asset name, so this returns the same Texture2D
                    // instance already registered under "title".
                    Texture2D titleTexture = theGame.Content.Load<Texture2D>(@"Backgrounds/title");
                    // Vertics is assigned before Origin because object initializer members are set
                    // in textual order. As a result, Origin takes the value of
                    // Camera.Instance.CompoundPolygonOrigin as it stands after
                    // GetVercitiesFromImage has returned. The same order is used for every outline
                    // entry in this class.
                    verticies.Add(new VerticiesContentClass() { ID = "title", Vertics = PhysicHelper.GetVercitiesFromImage(titleTexture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });

                    // "snd_click" and "snd_condition" are also registered by the engine branch,
                    // under the same IDs and asset paths. Code that plays them therefore works
                    // whichever set is loaded, while "snd_cash" exists only in this UI set.
                    soundEffects.Add(new SoundEffectContentClass() { ID = "snd_click", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/click") });
                    soundEffects.Add(new SoundEffectContentClass() { ID = "snd_cash", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/cashsound") });
                    soundEffects.Add(new SoundEffectContentClass() { ID = "snd_condition", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Condition") });
                });

                // When LoadContents runs on the UI thread, the delegate above has already finished
                // by this point. Otherwise these button textures may be registered before the
                // delegate's outline and sounds are.
                textures.Add(new TextureContentClass() { ID = "button_vote", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/vote") });
                textures.Add(new TextureContentClass() { ID = "button_play", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/play") });
                textures.Add(new TextureContentClass() { ID = "button_shop", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/shop") });
                textures.Add(new TextureContentClass() { ID = "button_settings", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/settings") });
                textures.Add(new TextureContentClass() { ID = "button_help", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/help") });
                textures.Add(new TextureContentClass() { ID = "button_close", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/close") });
                textures.Add(new TextureContentClass() { ID = "button_equiped", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/equiped") });
                textures.Add(new TextureContentClass() { ID = "button_arrowleft", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/arrowleft") });
                textures.Add(new TextureContentClass() { ID = "button_arrowright", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/arrowright") });
                textures.Add(new TextureContentClass() { ID = "button_on", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/on") });
                textures.Add(new TextureContentClass() { ID = "button_off", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/off") });
                textures.Add(new TextureContentClass() { ID = "button_next", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/prev") });
                textures.Add(new TextureContentClass() { ID = "button_prev", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/back") });
                textures.Add(new TextureContentClass() { ID = "button_unlock", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/unlockpanel") });
                textures.Add(new TextureContentClass() { ID = "button_buy", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/buy") });
                textures.Add(new TextureContentClass() { ID = "button_buydisabled", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/buydisabled") });
                textures.Add(new TextureContentClass() { ID = "button_level", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/levels") });
                textures.Add(new TextureContentClass() { ID = "button_remove", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/remove") });
                textures.Add(new TextureContentClass() { ID = "button_playstage", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/playstage") });
                textures.Add(new TextureContentClass() { ID = "button_shopbombs", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/shopbombs") });
                textures.Add(new TextureContentClass() { ID = "button_shopothers", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/shopothers") });
                textures.Add(new TextureContentClass() { ID = "button_shopturrets", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/shopturrets") });
                textures.Add(new TextureContentClass() { ID = "button_shoptanks", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/shoptanks") });
                textures.Add(new TextureContentClass() { ID = "button_levelpassed", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/levelpassed") });
                textures.Add(new TextureContentClass() { ID = "button_levelunlock", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/levelunlock") });
                textures.Add(new TextureContentClass() { ID = "button_levelhere", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/levelhere") });
                textures.Add(new TextureContentClass() { ID = "button_goshop", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/goshop") });
                textures.Add(new TextureContentClass() { ID = "button_buycoin", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/buycoin") });
                textures.Add(new TextureContentClass() { ID = "button_purchase", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/purchase") });
                // "hud_buycoinsdw" is registered only by this branch, while "hud_buycoins" also
                // appears in the engine branch with the same path.
                textures.Add(new TextureContentClass() { ID = "hud_buycoins", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/buycoins") });
                textures.Add(new TextureContentClass() { ID = "hud_buycoinsdw", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/buycoinsdw") });
                // "raindrop" is registered in both branches from Sprite/Particles/raindrop, so
                // code using it works whichever set is loaded.
                textures.Add(new TextureContentClass() { ID = "raindrop", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Particles/raindrop") });
                // The engine branch does not register "wnd_window"; it registers "wnd_window_wd"
                // and "wnd_window_vic" instead. A lookup for "wnd_window" therefore returns null
                // unless this UI set is loaded.
                textures.Add(new TextureContentClass() { ID = "wnd_window", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/window") });
                textures.Add(new TextureContentClass() { ID = "blankblack", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/blankblack") });
                textures.Add(new TextureContentClass() { ID = "hud_locked", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/locked") });
                textures.Add(new TextureContentClass() { ID = "separator", Texture = theGame.Content.Load<Texture2D>(@"UI/separator") });
                textures.Add(new TextureContentClass() { ID = "ubar", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/ubar") });
                // Turrets 1 to 8 each get a plain ID "turretN" and a variant "turretNsl". The
                // engine branch registers the plain turret1 to turret8 IDs again from the same
                // paths, but not the "sl" variants.
                textures.Add(new TextureContentClass() { ID = "turret1", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/1") });
                textures.Add(new TextureContentClass() { ID = "turret2", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/2") });
                textures.Add(new TextureContentClass() { ID = "turret3", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/3") });
                textures.Add(new TextureContentClass() { ID = "turret4", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/4") });
                textures.Add(new TextureContentClass() { ID = "turret5", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/5") });
                textures.Add(new TextureContentClass() { ID = "turret6", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/6") });
                textures.Add(new TextureContentClass() { ID = "turret7", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/7") });
                textures.Add(new TextureContentClass() { ID = "turret8", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/8") });
                textures.Add(new TextureContentClass() { ID = "turret1sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/1sl") });
                textures.Add(new TextureContentClass() { ID = "turret2sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/2sl") });
                textures.Add(new TextureContentClass() { ID = "turret3sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/3sl") });
                textures.Add(new TextureContentClass() { ID = "turret4sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/4sl") });
                textures.Add(new TextureContentClass() { ID = "turret5sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/5sl") });
                textures.Add(new TextureContentClass() { ID = "turret6sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/6sl") });
                textures.Add(new TextureContentClass() { ID = "turret7sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/7sl") });
                textures.Add(new TextureContentClass() { ID = "turret8sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/8sl") });
                // Tanks 1 to 5 follow the turret pattern: "tankN" and "tankNsl" from
                // UI/Shop/Tanks. The engine branch repeats only the plain tank1 to tank5 IDs.
                textures.Add(new TextureContentClass() { ID = "tank1", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank1") });
                textures.Add(new TextureContentClass() { ID = "tank2", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank2") });
                textures.Add(new TextureContentClass() { ID = "tank3", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank3") });
                textures.Add(new TextureContentClass() { ID = "tank4", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank4") });
                textures.Add(new TextureContentClass() { ID = "tank5", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank5") });
                textures.Add(new TextureContentClass() { ID = "tank1sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank1sl") });
                textures.Add(new TextureContentClass() { ID = "tank2sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank2sl") });
                textures.Add(new TextureContentClass() { ID = "tank3sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank3sl") });
                textures.Add(new TextureContentClass() { ID = "tank4sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank4sl") });
                textures.Add(new TextureContentClass() { ID = "tank5sl", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank5sl") });
                // "emptyslot", "levelbar" and "levelbare" exist only in this UI set. Their IDs
                // differ from their file names where shown ("emptyslot" loads UI/Shop/empty), so
                // lookups use the ID.
                textures.Add(new TextureContentClass() { ID = "emptyslot", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/empty") });
                textures.Add(new TextureContentClass() { ID = "levelbar", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/levelbar") });
                textures.Add(new TextureContentClass() { ID = "levelbare", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/levelbare") });
                // Flag images use the prefix "flag_" plus a two-letter code and load from Flags.
                // The engine branch registers images with the same codes under the prefix "c_"
                // from UI/Window instead, so a lookup must use the prefix of the set that was
                // loaded.
                textures.Add(new TextureContentClass() { ID = "flag_DE", Texture = theGame.Content.Load<Texture2D>(@"Flags/DE") });
                textures.Add(new TextureContentClass() { ID = "flag_ED", Texture = theGame.Content.Load<Texture2D>(@"Flags/ED") });
                textures.Add(new TextureContentClass() { ID = "flag_EN", Texture = theGame.Content.Load<Texture2D>(@"Flags/EN") });
                textures.Add(new TextureContentClass() { ID = "flag_ES", Texture = theGame.Content.Load<Texture2D>(@"Flags/ES") });
                textures.Add(new TextureContentClass() { ID = "flag_FR", Texture = theGame.Content.Load<Texture2D>(@"Flags/FR") });
                textures.Add(new TextureContentClass() { ID = "flag_GR", Texture = theGame.Content.Load<Texture2D>(@"Flags/GR") });
                textures.Add(new TextureContentClass() { ID = "flag_IT", Texture = theGame.Content.Load<Texture2D>(@"Flags/IT") });
                textures.Add(new TextureContentClass() { ID = "flag_ML", Texture = theGame.Content.Load<Texture2D>(@"Flags/ML") });
                textures.Add(new TextureContentClass() { ID = "flag_PO", Texture = theGame.Content.Load<Texture2D>(@"Flags/PO") });
                textures.Add(new TextureContentClass() { ID = "flag_RU", Texture = theGame.Content.Load<Texture2D>(@"Flags/RU") });
                textures.Add(new TextureContentClass() { ID = "flag_TR", Texture = theGame.Content.Load<Texture2D>(@"Flags/TR") });
                // Shop bomb icons are numbered 1 to 8 and have no "sl" variants, unlike turrets
                // and tanks. The engine branch repeats all eight IDs from the same paths.
                textures.Add(new TextureContentClass() { ID = "bomb1", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/1") });
                textures.Add(new TextureContentClass() { ID = "bomb2", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/2") });
                textures.Add(new TextureContentClass() { ID = "bomb3", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/3") });
                textures.Add(new TextureContentClass() { ID = "bomb4", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/4") });
                textures.Add(new TextureContentClass() { ID = "bomb5", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/5") });
                textures.Add(new TextureContentClass() { ID = "bomb6", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/6") });
                textures.Add(new TextureContentClass() { ID = "bomb7", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/7") });
                textures.Add(new TextureContentClass() { ID = "bomb8", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/8") });
                // The four extra icons, like the bombs, are registered under identical IDs by both
                // branches.
                textures.Add(new TextureContentClass() { ID = "extra1", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Extras/1") });
                textures.Add(new TextureContentClass() { ID = "extra2", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Extras/2") });
                textures.Add(new TextureContentClass() { ID = "extra3", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Extras/3") });
                textures.Add(new TextureContentClass() { ID = "extra4", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Extras/4") });
                // Map markers come in pairs: an ID and the same ID with "R" appended, each loaded
                // from UI/Map under the name equal to its ID. For example, "A3" and "A3R" load
                // UI/Map/A3 and UI/Map/A3R.
                textures.Add(new TextureContentClass() { ID = "A3", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A3") });
                textures.Add(new TextureContentClass() { ID = "A3R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A3R") });
                textures.Add(new TextureContentClass() { ID = "A7", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A7") });
                textures.Add(new TextureContentClass() { ID = "A7R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A7R") });
                textures.Add(new TextureContentClass() { ID = "A12", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A12") });
                textures.Add(new TextureContentClass() { ID = "A12R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A12R") });
                textures.Add(new TextureContentClass() { ID = "A18", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A18") });
                textures.Add(new TextureContentClass() { ID = "A18R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A18R") });
                textures.Add(new TextureContentClass() { ID = "A21", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A21") });
                textures.Add(new TextureContentClass() { ID = "A21R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/A21R") });
                textures.Add(new TextureContentClass() { ID = "B2", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/B2") });
                textures.Add(new TextureContentClass() { ID = "B2R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/B2R") });
                textures.Add(new TextureContentClass() { ID = "B6", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/B6") });
                textures.Add(new TextureContentClass() { ID = "B6R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/B6R") });
                textures.Add(new TextureContentClass() { ID = "B10", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/B10") });
                textures.Add(new TextureContentClass() { ID = "B10R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/B10R") });
                textures.Add(new TextureContentClass() { ID = "B21", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/B21") });
                textures.Add(new TextureContentClass() { ID = "B21R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/B21R") });
                textures.Add(new TextureContentClass() { ID = "C6", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/C6") });
                textures.Add(new TextureContentClass() { ID = "C6R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/C6R") });
                textures.Add(new TextureContentClass() { ID = "C12", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/C12") });
                textures.Add(new TextureContentClass() { ID = "C12R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/C12R") });
                textures.Add(new TextureContentClass() { ID = "C21", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/C21") });
                textures.Add(new TextureContentClass() { ID = "C21R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/C21R") });
                textures.Add(new TextureContentClass() { ID = "D5", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/D5") });
                textures.Add(new TextureContentClass() { ID = "D5R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/D5R") });
                textures.Add(new TextureContentClass() { ID = "D10", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/D10") });
                textures.Add(new TextureContentClass() { ID = "D10R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/D10R") });
                textures.Add(new TextureContentClass() { ID = "D21", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/D21") });
                textures.Add(new TextureContentClass() { ID = "D21R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/D21R") });
                textures.Add(new TextureContentClass() { ID = "E1", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E1") });
                textures.Add(new TextureContentClass() { ID = "E1R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E1R") });
                textures.Add(new TextureContentClass() { ID = "E4", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E4") });
                textures.Add(new TextureContentClass() { ID = "E4R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E4R") });
                textures.Add(new TextureContentClass() { ID = "E6", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E6") });
                textures.Add(new TextureContentClass() { ID = "E6R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E6R") });
                textures.Add(new TextureContentClass() { ID = "E10", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E10") });
                textures.Add(new TextureContentClass() { ID = "E10R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E10R") });
                textures.Add(new TextureContentClass() { ID = "E21", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E21") });
                textures.Add(new TextureContentClass() { ID = "E21R", Texture = theGame.Content.Load<Texture2D>(@"UI/Map/E21R") });
                // "hud_coin" and "hud_level" are also registered by the engine branch from the
                // same paths. "hud_yah" exists only here.
                textures.Add(new TextureContentClass() { ID = "hud_coin", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/coin") });
                textures.Add(new TextureContentClass() { ID = "hud_level", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/Level") });
                textures.Add(new TextureContentClass() { ID = "hud_yah", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/yah") });
                textures.Add(new TextureContentClass() { ID = "purchaseback", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/purchase") });
                // Each stage letter, A through E, gets a stage image and a map image. "stages_A"
                // has the same ID and path as the entry LoadLeads builds for pStageNo "A". With
                // both loaded there are two entries, which share one cached texture, and the one
                // added first is what FindTexureByID returns.
                textures.Add(new TextureContentClass() { ID = "stages_A", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/A/stage") });
                textures.Add(new TextureContentClass() { ID = "stages_A_map", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/A/map") });
                textures.Add(new TextureContentClass() { ID = "stages_B", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/B/stage") });
                textures.Add(new TextureContentClass() { ID = "stages_B_map", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/B/map") });
                textures.Add(new TextureContentClass() { ID = "stages_C", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/C/stage") });
                textures.Add(new TextureContentClass() { ID = "stages_C_map", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/C/map") });
                textures.Add(new TextureContentClass() { ID = "stages_D", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/D/stage") });
                textures.Add(new TextureContentClass() { ID = "stages_D_map", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/D/map") });
                textures.Add(new TextureContentClass() { ID = "stages_E", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/E/stage") });
                textures.Add(new TextureContentClass() { ID = "stages_E_map", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Stages/E/map") });

                // The engine branch also registers "sunburst" with the same path and arguments, so
                // FindAnimationByID("sunburst") succeeds with either set.
                animations.Add(new AnimationContentClass() { ID = "sunburst", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>("Sprite/Effects/sunburst"), 0.04f, true) });
                // Returns before the GC calls at the end of the method, so only the engine path
                // forces a full collection after loading.
                return;
            }
            // ######################################################################################
            // ################################## FOR ENGINE ########################################
            // ######################################################################################
            else
            {
                // The order inside this delegate matters. Textures and plane animations come first
                // because the outline entries at the end look them up with FindTexureByID and
                // FindAnimationByID. Moving an outline above its source would hand null to
                // GetVercitiesFromImage, or throw when .Texture is read on a null animation. The
                // Adds after the delegate run on the calling thread and do not depend on anything
                // inside it.
                Game.Activity.RunOnUiThread(delegate
                {
                    // "jeep" and "jwheel" feed the first two outlines below and must stay ahead of
                    // them in this delegate.
                    textures.Add(new TextureContentClass() { ID = "jeep", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Jeep/jeep") });
                    textures.Add(new TextureContentClass() { ID = "jwheel", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Jeep/wheel") });
                    // "soldier_1_para" must stay inside the delegate and above the outline
                    // section, because the "soldier_para" outline looks it up by this ID. The
                    // parachute textures for soldiers 2 to 8 load after the delegate and get no
                    // outline.
                    textures.Add(new TextureContentClass() { ID = "soldier_1_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/1/para") });

                    // Enemies Planes (idle)
                    animations.Add(new AnimationContentClass() { ID = "plane_1_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/1"), 0.1f, false) });
                    // Planes 1 to 4 differ from planes 5 to 14 only in the last Animation
                    // argument, false versus true. Each ID has the form "plane_N_idle", and the
                    // outline section reuses that same string as its entry ID.
                    animations.Add(new AnimationContentClass() { ID = "plane_2_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/2"), 0.1f, false) });
                    animations.Add(new AnimationContentClass() { ID = "plane_3_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/3"), 0.1f, false) });
                    animations.Add(new AnimationContentClass() { ID = "plane_4_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/4"), 0.1f, false) });
                    animations.Add(new AnimationContentClass() { ID = "plane_5_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/5"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_6_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/6"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_7_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/7"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_8_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/8"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_9_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/9"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_10_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/10"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_11_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/11"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_12_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/12"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_13_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/13"), 0.1f, true) });
                    animations.Add(new AnimationContentClass() { ID = "plane_14_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/14"), 0.1f, true) });
                    // "soldier_mask" is added here so that its outline can be traced at the end of
                    // this delegate.
                    textures.Add(new TextureContentClass() { ID = "soldier_mask", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/soldiermask") });

                    // "bullet_N" loads from Sprite/Bullets and "bulletp_N" from Sprite/Particles,
                    // so they are separate assets. Only the "bullet_N" textures get outlines.
                    textures.Add(new TextureContentClass() { ID = "bullet_1", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/bullet_1") });
                    textures.Add(new TextureContentClass() { ID = "bulletp_1", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Particles/bullet_1") });
                    textures.Add(new TextureContentClass() { ID = "bullet_2", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/bullet_2") });
                    textures.Add(new TextureContentClass() { ID = "bulletp_2", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Particles/bullet_2") });
                    textures.Add(new TextureContentClass() { ID = "bullet_3", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/bullet_3") });
                    textures.Add(new TextureContentClass() { ID = "bulletp_3", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Particles/bullet_3") });
                    // "bullet_fire" and "bulletp_fire" load the same asset path, so through
                    // ContentManager's cache both IDs refer to one Texture2D. When DisposeAll
                    // disposes either entry, it disposes the texture they share.
                    textures.Add(new TextureContentClass() { ID = "bullet_fire", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Particles/fire") });
                    textures.Add(new TextureContentClass() { ID = "bulletp_fire", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Particles/fire") });
                    // "erocket", "handbomb_1" and "handbomb_2" are traced into outlines later in
                    // this delegate, so they must stay here, ahead of those lines.
                    textures.Add(new TextureContentClass() { ID = "erocket", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/erocket") });
                    textures.Add(new TextureContentClass() { ID = "handbomb_1", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/handbomb_1") });
                    textures.Add(new TextureContentClass() { ID = "handbomb_2", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/handbomb_2") });
                    textures.Add(new TextureContentClass() { ID = "bullet_4", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/bullet_4") });
                    textures.Add(new TextureContentClass() { ID = "bullet_5", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/bullet_5") });
                    textures.Add(new TextureContentClass() { ID = "bullet_6", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/bullet_6") });
                    textures.Add(new TextureContentClass() { ID = "bullet_7", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/bullet_7") });
                    // These bomb sprites from Sprite/Bullets are separate from the shop icons
                    // bomb1 to bomb8. Among them, only "bomb_carpet" gets an outline; dynamite,
                    // molotov, nuke and rocket have none.
                    textures.Add(new TextureContentClass() { ID = "bomb_dynamite", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/dynamite") });
                    textures.Add(new TextureContentClass() { ID = "bomb_carpet", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/carpet") });
                    textures.Add(new TextureContentClass() { ID = "bomb_molotov", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/molotov") });
                    textures.Add(new TextureContentClass() { ID = "bomb_nuke", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/nuke") });
                    textures.Add(new TextureContentClass() { ID = "bomb_rocket", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/rocket") });

                    // Vertices
                    verticies.Add(new VerticiesContentClass() { ID = "jeep", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("jeep"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    // Each outline is traced from a texture registered earlier in this delegate,
                    // with the same 1.0f second argument as every other outline call. A lookup by
                    // ID returns null for any texture not listed in this section.
                    verticies.Add(new VerticiesContentClass() { ID = "jwheel", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("jwheel"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "bullet_1", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("bullet_1"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "bullet_2", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("bullet_2"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "bullet_3", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("bullet_3"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "bullet_4", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("bullet_4"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "bullet_5", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("bullet_5"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "bullet_6", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("bullet_6"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "bullet_7", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("bullet_7"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "handbomb_1", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("handbomb_1"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "handbomb_2", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("handbomb_2"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "bomb_carpet", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("bomb_carpet"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "erocket", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("erocket"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "soldier_mask", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("soldier_mask"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    // Registered as "soldier_para", although the source texture ID is
                    // "soldier_1_para". FindVerticesById must therefore be called with
                    // "soldier_para".
                    verticies.Add(new VerticiesContentClass() { ID = "soldier_para", Vertics = PhysicHelper.GetVercitiesFromImage(FindTexureByID("soldier_1_para"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });

                    // Plane outlines trace the Texture held by the registered animation. Each one
                    // therefore follows whatever image that animation was built from, and needs
                    // the animation's Add above to have run first.
                    verticies.Add(new VerticiesContentClass() { ID = "plane_1_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_1_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_2_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_2_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_3_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_3_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_4_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_4_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    // Planes 5 and 6 are the exceptions. Their outlines are traced from separate
                    // images, Planes/5B and Planes/6B, loaded directly rather than taken from the
                    // animation texture, while the entry IDs stay "plane_5_idle" and
                    // "plane_6_idle". These two textures are never added to the texture list, so
                    // DisposeAll releases them only through Content.Unload.
                    verticies.Add(new VerticiesContentClass() { ID = "plane_5_idle", Vertics = PhysicHelper.GetVercitiesFromImage(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/5B"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_6_idle", Vertics = PhysicHelper.GetVercitiesFromImage(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Planes/6B"), 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_7_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_7_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_8_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_8_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_9_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_9_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_10_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_10_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_11_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_11_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_12_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_12_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_13_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_13_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                    verticies.Add(new VerticiesContentClass() { ID = "plane_14_idle", Vertics = PhysicHelper.GetVercitiesFromImage(FindAnimationByID("plane_14_idle").Texture, 1.0f), Origin = Camera.Instance.CompoundPolygonOrigin });
                });
                // Sounds
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_click", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/click") });
                // The gameplay sounds load on the calling thread, after the delegate has been
                // handed off. Each ID maps to one file under Sounds, grouped into Guns, Hit, Bomb
                // and Tanya subfolders.
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_gun1", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Guns/gun1") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_gun2", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Guns/gun2") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_gun3", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Guns/gun3") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_gun4", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Guns/gun4") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_gun5", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Guns/gun5") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_gun7", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Guns/gun7") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_fall", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/fall") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit1", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit1") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit2", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit2") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit3", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit3") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit4", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit4") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit5", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit5") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit6", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit6") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit7", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit7") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit8", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit8") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit9", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit9") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hit10", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Hit/hit10") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_bomb1", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Bomb/bomb1") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_bomb2", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Bomb/bomb2") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_bomb3", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Bomb/bomb3") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_nuke", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Bomb/nuke") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_whistle", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Bomb/BombWhistle") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_heli", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/heli") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_molotov", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/molotov") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_hitmetal", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/hitmetal") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_wolf", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/wolf") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_wolfattack", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/wolfattack") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_condition", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Condition") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_reload", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/reload") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_tanya1", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Tanya/1") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_tanya2", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Tanya/2") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_tanya3", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Tanya/3") });
                soundEffects.Add(new SoundEffectContentClass() { ID = "snd_tanya4", SoundEffect = theGame.Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(@"Sounds/Tanya/4") });
                // HUD and control textures for gameplay. Several IDs, including "blankblack",
                // "hud_buycoins", "hud_coin", "hud_level", "ico_coin" and "raindrop", also appear
                // in the UI branch with the same paths, so code reading them works with either
                // set.
                textures.Add(new TextureContentClass() { ID = "button_jeep", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/jeep") });
                textures.Add(new TextureContentClass() { ID = "button_tanya", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/tanya") });
                textures.Add(new TextureContentClass() { ID = "button_shopbt", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/shopbt") });
                textures.Add(new TextureContentClass() { ID = "button_controlleft", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/control_left") });
                textures.Add(new TextureContentClass() { ID = "button_controlright", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/control_right") });
                // Control IDs do not follow file names: "button_controlfire" loads fire_a and
                // "button_controltrt" loads fire_b. The same applies to the "button_r" entries
                // below, which load the ps files.
                textures.Add(new TextureContentClass() { ID = "button_controlfire", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/fire_a") });
                textures.Add(new TextureContentClass() { ID = "button_controltrt", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/fire_b") });
                textures.Add(new TextureContentClass() { ID = "button_controlpause", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/control_pause") });
                textures.Add(new TextureContentClass() { ID = "button_vplay", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/vplay") });
                textures.Add(new TextureContentClass() { ID = "button_vlevel", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/vlevels") });
                textures.Add(new TextureContentClass() { ID = "button_vrestart", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/vrestart") });
                textures.Add(new TextureContentClass() { ID = "button_rplay", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/psplay") });
                textures.Add(new TextureContentClass() { ID = "button_rstart", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/psrestart") });
                textures.Add(new TextureContentClass() { ID = "button_rexit", Texture = theGame.Content.Load<Texture2D>(@"UI/Buttons/psexit") });
                // "wnd_window_wd" and "wnd_window_vic" exist only in this engine set. The UI
                // branch registers plain "wnd_window" instead.
                textures.Add(new TextureContentClass() { ID = "wnd_window_wd", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/window_wd") });
                textures.Add(new TextureContentClass() { ID = "wnd_window_vic", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/window_vic") });
                textures.Add(new TextureContentClass() { ID = "blankblack", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/blankblack") });
                // turret1 to turret8, bomb1 to bomb8, extra1 to extra4 and tank1 to tank5 repeat
                // the UI shop IDs with the same paths. The "sl" variants are left out, so those
                // exist only in the UI set.
                textures.Add(new TextureContentClass() { ID = "turret1", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/1") });
                textures.Add(new TextureContentClass() { ID = "turret2", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/2") });
                textures.Add(new TextureContentClass() { ID = "turret3", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/3") });
                textures.Add(new TextureContentClass() { ID = "turret4", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/4") });
                textures.Add(new TextureContentClass() { ID = "turret5", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/5") });
                textures.Add(new TextureContentClass() { ID = "turret6", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/6") });
                textures.Add(new TextureContentClass() { ID = "turret7", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/7") });
                textures.Add(new TextureContentClass() { ID = "turret8", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Turrets/8") });
                textures.Add(new TextureContentClass() { ID = "bomb1", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/1") });
                textures.Add(new TextureContentClass() { ID = "bomb2", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/2") });
                textures.Add(new TextureContentClass() { ID = "bomb3", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/3") });
                textures.Add(new TextureContentClass() { ID = "bomb4", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/4") });
                textures.Add(new TextureContentClass() { ID = "bomb5", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/5") });
                textures.Add(new TextureContentClass() { ID = "bomb6", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/6") });
                textures.Add(new TextureContentClass() { ID = "bomb7", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/7") });
                textures.Add(new TextureContentClass() { ID = "bomb8", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Bombs/8") });
                textures.Add(new TextureContentClass() { ID = "extra1", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Extras/1") });
                textures.Add(new TextureContentClass() { ID = "extra2", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Extras/2") });
                textures.Add(new TextureContentClass() { ID = "extra3", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Extras/3") });
                textures.Add(new TextureContentClass() { ID = "extra4", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Extras/4") });
                // These "c_" images use the same two-letter codes as the UI branch's "flag_"
                // entries, but load from UI/Window.
                textures.Add(new TextureContentClass() { ID = "c_DE", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/DE") });
                textures.Add(new TextureContentClass() { ID = "c_ED", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/ED") });
                textures.Add(new TextureContentClass() { ID = "c_EN", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/EN") });
                textures.Add(new TextureContentClass() { ID = "c_ES", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/ES") });
                textures.Add(new TextureContentClass() { ID = "c_FR", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/FR") });
                textures.Add(new TextureContentClass() { ID = "c_GR", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/GR") });
                textures.Add(new TextureContentClass() { ID = "c_IT", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/IT") });
                textures.Add(new TextureContentClass() { ID = "c_ML", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/ML") });
                textures.Add(new TextureContentClass() { ID = "c_PO", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/PO") });
                textures.Add(new TextureContentClass() { ID = "c_RU", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/RU") });
                textures.Add(new TextureContentClass() { ID = "c_TR", Texture = theGame.Content.Load<Texture2D>(@"UI/Window/TR") });
                textures.Add(new TextureContentClass() { ID = "tank1", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank1") });
                textures.Add(new TextureContentClass() { ID = "tank2", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank2") });
                textures.Add(new TextureContentClass() { ID = "tank3", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank3") });
                textures.Add(new TextureContentClass() { ID = "tank4", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank4") });
                textures.Add(new TextureContentClass() { ID = "tank5", Texture = theGame.Content.Load<Texture2D>(@"UI/Shop/Tanks/tank5") });
                textures.Add(new TextureContentClass() { ID = "sight", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Bullets/sight") });
                textures.Add(new TextureContentClass() { ID = "hud_buycoins", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/buycoins") });
                textures.Add(new TextureContentClass() { ID = "hud_coin", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/coin") });
                textures.Add(new TextureContentClass() { ID = "hud_level", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/Level") });
                // The life bar images are four separate textures under their own IDs. Drawing code
                // looks each one up by ID rather than deriving one from another.
                textures.Add(new TextureContentClass() { ID = "hud_lifesembol", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/LifeSembol") });
                textures.Add(new TextureContentClass() { ID = "hud_lifebarouter", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/lifebarouter") });
                textures.Add(new TextureContentClass() { ID = "hud_lifebarinner", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/lifebarinner") });
                textures.Add(new TextureContentClass() { ID = "hud_lifebarinnerred", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/lifebarinnerred") });
                textures.Add(new TextureContentClass() { ID = "hud_ammocnt", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/ammocnt") });
                textures.Add(new TextureContentClass() { ID = "hud_bullet", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/bullet") });
                textures.Add(new TextureContentClass() { ID = "hud_bullete", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/bullete") });
                textures.Add(new TextureContentClass() { ID = "hud_bombarea", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/bombarea") });
                textures.Add(new TextureContentClass() { ID = "hud_touch", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Effects/touch") });
                textures.Add(new TextureContentClass() { ID = "hud_ammoback", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/ammoback") });
                textures.Add(new TextureContentClass() { ID = "hud_dblpwr", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/hud_dblpwr") });
                textures.Add(new TextureContentClass() { ID = "hud_drill", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/hud_drill") });
                textures.Add(new TextureContentClass() { ID = "hud_shield", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/hud_shield") });
                textures.Add(new TextureContentClass() { ID = "hud_wolf", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/hud_wolf") });
                textures.Add(new TextureContentClass() { ID = "ico_heal", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/ico_heal") });
                textures.Add(new TextureContentClass() { ID = "ico_coin", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/ico_coin") });
                // "lifebar_back" and "lifebar_fr" load the enemylifebar files. The ID is shorter
                // than the file name, so lookups must use the ID.
                textures.Add(new TextureContentClass() { ID = "lifebar_back", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/enemylifebarback") });
                textures.Add(new TextureContentClass() { ID = "lifebar_fr", Texture = theGame.Content.Load<Texture2D>(@"UI/Hud/enemylifebarfr") });
                // The parachute textures for soldiers 2 to 8 are added outside the delegate and
                // get no outline. Only soldier 1's parachute is traced, under "soldier_para".
                textures.Add(new TextureContentClass() { ID = "soldier_2_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/2/para") });
                textures.Add(new TextureContentClass() { ID = "soldier_3_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/3/para") });
                textures.Add(new TextureContentClass() { ID = "soldier_4_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/4/para") });
                textures.Add(new TextureContentClass() { ID = "soldier_5_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/5/para") });
                textures.Add(new TextureContentClass() { ID = "soldier_6_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/6/para") });
                textures.Add(new TextureContentClass() { ID = "soldier_7_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/7/para") });
                textures.Add(new TextureContentClass() { ID = "soldier_8_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/8/para") });
                textures.Add(new TextureContentClass() { ID = "raindrop", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Particles/raindrop") });
                textures.Add(new TextureContentClass() { ID = "rope", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Particles/rope") });

                // Animations
                animations.Add(new AnimationContentClass() { ID = "die", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/Die"), 0.02f, false) });
                // Effect animations are keyed by name. The numeric argument differs per effect,
                // from 0.02f for "die" up to 0.19f for "fire", and is passed to Sprite.Animation
                // unchanged.
                animations.Add(new AnimationContentClass() { ID = "bombexplosion", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/bombexplosion"), 0.04f, false) });
                animations.Add(new AnimationContentClass() { ID = "mineexplosion", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/mineexp"), 0.04f, false) });
                // The "fire" animation loads Sprite/Effects/fire, while the "bullet_fire" texture
                // loads Sprite/Particles/fire. They are different asset names, so the cache does
                // not share them.
                animations.Add(new AnimationContentClass() { ID = "fire", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/fire"), 0.19f, true) });
                animations.Add(new AnimationContentClass() { ID = "fireboom", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/fireboom"), 0.04f, false) });
                animations.Add(new AnimationContentClass() { ID = "iceboom", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/iceboom"), 0.04f, false) });
                animations.Add(new AnimationContentClass() { ID = "fireball", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/fireball"), 0.03f, true) });
                animations.Add(new AnimationContentClass() { ID = "iceball", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/iceball"), 0.03f, true) });
                animations.Add(new AnimationContentClass() { ID = "mine", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Bullets/mines"), 0.2f, true) });
                animations.Add(new AnimationContentClass() { ID = "shield", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/shield"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "giftexplosion", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/giftexplosion"), 0.08f, false) });
                // This repeats the UI branch's "sunburst" entry with the same path and arguments.
                // Both refer to one cached texture, but each Add builds its own Animation object.
                animations.Add(new AnimationContentClass() { ID = "sunburst", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>("Sprite/Effects/sunburst"), 0.04f, true) });
                animations.Add(new AnimationContentClass() { ID = "granadebomb", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>("Sprite/Effects/granadebomb"), 0.06f, false) });
                animations.Add(new AnimationContentClass() { ID = "nuke", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>("Sprite/Effects/nuke"), 0.08f, false) });

                // Each tank N gets two animations, "tank_N_idle" and "tank_N", from Sprite/Tanks
                // files of the same names. "tank_exhaust" at the end is shared by all tanks, since
                // its ID carries no number.
                animations.Add(new AnimationContentClass() { ID = "tank_1_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_1_idle"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_1", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_1"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_2_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_2_idle"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_2", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_2"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_3_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_3_idle"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_3", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_3"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_4_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_4_idle"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_4", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_4"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_5_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_5_idle"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_5", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanks/tank_5"), 0.1f, true) });
                animations.Add(new AnimationContentClass() { ID = "tank_exhaust", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Effects/tank_exhaust_fumes"), 0.04f, true) });

                // Registers turrets 1 through 8. The parentheses around i + 1 force integer
                // addition before concatenation. For i = 0 the ID is "turret_1_idle" and the path
                // "Sprite/Turrets/Turret_1_idle"; without the parentheses, "turret_" + i + 1 would
                // give "turret_01_idle".
                for (int i = 0; i < 8; i++)
                {
                    // Asset names begin with a capital "Turret_", while IDs begin with a lowercase
                    // "turret_". Each iteration adds one animation ("_idle") and one plain texture
                    // ("_fire") to their separate lists.
                    animations.Add(new AnimationContentClass() { ID = "turret_" + (i + 1) + "_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Turrets/Turret_" + (i + 1) + "_idle"), 0.1f, true) });
                    textures.Add(new TextureContentClass() { ID = "turret_" + (i + 1) + "_fire", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Turrets/Turret_" + (i + 1) + "_fire") });
                }

                // In these groups, the wolf's attack and Tanya's shoot and knife animations pass
                // false as the last argument, while idle, walk and run pass true.
                animations.Add(new AnimationContentClass() { ID = "wolf_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Wolf/Idle"), 0.09f, true) });
                animations.Add(new AnimationContentClass() { ID = "wolf_attack", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Wolf/Attack"), 0.05f, false) });
                animations.Add(new AnimationContentClass() { ID = "wolf_walk", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Wolf/Walk"), 0.09f, true) });
                animations.Add(new AnimationContentClass() { ID = "wolf_run", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Wolf/Run"), 0.05f, true) });

                animations.Add(new AnimationContentClass() { ID = "tanya_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanya/Idle"), 0.09f, true) });
                animations.Add(new AnimationContentClass() { ID = "tanya_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanya/Shoot"), 0.05f, false) });
                animations.Add(new AnimationContentClass() { ID = "tanya_walk", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanya/Walk"), 0.09f, true) });
                animations.Add(new AnimationContentClass() { ID = "tanya_run", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanya/Run"), 0.05f, true) });
                animations.Add(new AnimationContentClass() { ID = "tanya_knife", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Tanya/Knife"), 0.05f, false) });

                // The box textures are static images, unlike the effect entries above, so they are
                // fetched with FindTexureByID, not FindAnimationByID.
                textures.Add(new TextureContentClass() { ID = "box_heal", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Box/heal") });
                textures.Add(new TextureContentClass() { ID = "box_coin", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Box/coin") });
                textures.Add(new TextureContentClass() { ID = "box_item", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Box/item") });
                textures.Add(new TextureContentClass() { ID = "box_para", Texture = theGame.Content.Load<Texture2D>(@"Sprite/Box/box_para") });

                // Enemies
                animations.Add(new AnimationContentClass() { ID = "soldier_1_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/1/Idle"), 0.1f, false) });
                // Soldier 1 also has a "soldier_1_roped" animation. Soldiers 2 to 8 get only idle,
                // shoot and throw, so FindAnimationByID("soldier_2_roped") returns null.
                animations.Add(new AnimationContentClass() { ID = "soldier_1_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/1/Shoot"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_1_throw", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/1/Throw"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_1_roped", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/1/Roped"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_2_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/2/Idle"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_2_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/2/Shoot"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_2_throw", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/2/Throw"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_3_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/3/Idle"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_3_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/3/Shoot"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_3_throw", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/3/Throw"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_4_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/4/Idle"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_4_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/4/Shoot"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_4_throw", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/4/Throw"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_5_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/5/Idle"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_5_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/5/Shoot"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_5_throw", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/5/Throw"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_6_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/6/Idle"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_6_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/6/Shoot"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_6_throw", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/6/Throw"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_7_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/7/Idle"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_7_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/7/Shoot"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_7_throw", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/7/Throw"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_8_idle", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/8/Idle"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_8_shoot", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/8/Shoot"), 0.1f, false) });
                animations.Add(new AnimationContentClass() { ID = "soldier_8_throw", Animation = new Sprite.Animation(theGame.Content.Load<Texture2D>(@"Sprite/Enemies/Soldiers/8/Idle"), 0.1f, false) });

                // Clouds
                textures.Add(new TextureContentClass() { ID = "clouds_1_1", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Clouds/clouds_1_1") });
                // The clouds are numbered "clouds_1_1" to "clouds_1_5" and are the last assets
                // added on the calling thread before the collection below.
                textures.Add(new TextureContentClass() { ID = "clouds_1_2", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Clouds/clouds_1_2") });
                textures.Add(new TextureContentClass() { ID = "clouds_1_3", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Clouds/clouds_1_3") });
                textures.Add(new TextureContentClass() { ID = "clouds_1_4", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Clouds/clouds_1_4") });
                textures.Add(new TextureContentClass() { ID = "clouds_1_5", Texture = theGame.Content.Load<Texture2D>(@"Backgrounds/Clouds/clouds_1_5") });
            }
            // Forces a full collection, waits for the finalizers it queued, then collects again.
            // The second pass reclaims objects that stayed alive only until their finalizer ran.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The delegate may still be queued at this point, so assets it loads later are not
            // covered by this collection.
            GC.Collect();
        }

        /// <summary>
        /// Tears down every registry in a fixed order. Textures are disposed and cleared, then
        /// sounds; animations, fonts and outlines are dropped; finally the game's ContentManager is
        /// unloaded. It needs theGame to have been set by an earlier load call. Afterwards the
        /// finders return null, FindSpriteFontByID throws, and the instance can be filled again by
        /// calling the load methods.
        /// </summary>
        public void DisposeAll()
        {
            // ContentManager caches by asset name, so several entries can share one Texture2D.
            // Examples are "bullet_fire" and "bulletp_fire", or any ID registered by more than one
            // load call. This loop can therefore call Dispose on the same texture more than once.
            for (int i = 0; i < textures.Count; i++)
            {
                if (textures[i] != null)
                {
                    TextureContentClass tex = textures[i];
                    if (tex.Texture != null)
                    {
                        tex.Texture.Dispose();
                    }
                    // The wrapper's field is cleared even when it was already null. Any code still
                    // holding this wrapper then sees null rather than a disposed texture.
                    tex.Texture = null;
                }
            }
            // Clearing after the loop, rather than removing inside it, keeps the indices stable
            // while the loop walks the list.
            textures.Clear();
            // Collects generation 0 only, between the texture and sound passes. The full
            // collection with finalizers comes at the end.
            GC.Collect(0);

            // Follows the same pattern as the texture loop: dispose if present, null the field,
            // then clear the list. Sounds loaded by both branches under "snd_click" or
            // "snd_condition" share one instance through the cache.
            for (int i = 0; i < soundEffects.Count; i++)
            {
                if (soundEffects[i] != null)
                {
                    SoundEffectContentClass sfx = soundEffects[i];
                    if (sfx.SoundEffect != null)
                    {
                        sfx.SoundEffect.Dispose();
                    }
                    sfx.SoundEffect = null;
                }
            }
            soundEffects.Clear();

            // Animations are cleared without being disposed. Their textures came from
            // theGame.Content and are released by the Unload call below.
            animations.Clear();

            for (int i = 0; i < spriteFonts.Count; i++)
            {
                if (spriteFonts[i] != null)
                {
                    // The SpriteFont is not disposed here. The game's font field, set in
                    // LoadLeads, is not cleared either and still refers to this font object
                    // afterwards.
                    spriteFonts[i].Font = null;
                    // Each slot is nulled before Clear runs, so the list holds only null slots for
                    // that moment. Clear then removes them all the same.
                    spriteFonts[i] = null;
                }
            }
            spriteFonts.Clear();

            // Outlines hold no disposable object of their own, so dropping the references is all
            // this pass does.
            for (int i = 0; i < verticies.Count; i++)
            {
                if (verticies[i] != null)
                {
                    verticies[i].Vertics = null;
                    verticies[i] = null;
                }
            }
            // Once this runs, FindVerticesById returns null for every ID until the engine branch
            // of LoadContents runs again.
            verticies.Clear();

            // Unloads everything theGame.Content has loaded and empties its cache, so later Load
            // calls read the assets from storage again instead of returning disposed instances.
            // This also covers textures no list kept, such as Planes/5B and Planes/6B.
            theGame.Content.Unload();
            // A full collection, a wait for finalizers, then a second collection, the same
            // sequence LoadContents runs after loading the engine set.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
