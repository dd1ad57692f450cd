/*
 * Runs a level as a timed list of waves read from split text lines. Each wave lasts AttackTime
 * seconds and spawns one object of its ObjectType every DropPerSecond seconds, so DropPerSecond is
 * used as an interval, not a rate. CreateWaves must run before Update, because it fills Waves and
 * starts both timers from the first wave. Update is called once per frame and sets IsComplete when
 * the last wave's time runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Scenes;
using Engine.Objects.Player;
using Engine.Objects.Enemies;

namespace Engine.Objects
{
    public class Wave
    {
        /// <summary>
        /// Spawn code: S is a soldier; GH, GC and GI are heal, coin and item gifts; P is a plane; R
        /// is a missile; HL is a helicopter. Any other code spawns nothing.
        /// </summary>
        public string ObjectType;
        public int ObjectNo;
        public float AttackTime;
        public float DropPerSecond;
        public float DropSpeed;
        public bool IsCanThrow;
    }


    public class WaveManager
    {
        public List<Wave> Waves = new List<Wave>();
        public bool IsComplete { get; private set; }
        GameEngine theGame;
        Random random = new Random();
        WorldScene theScene;
        float waitWaveTime;
        float waitDropTime;
        public int ActiveWaveIndex;

        public WaveManager(GameEngine pTheGame, WorldScene pTheScene)
        {
            theGame = pTheGame;
            theScene = pTheScene;
        }

        public void CreateWaves(List<String[]> lines)
        {
            IsComplete = false;
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;

            for (int i = 0; i < lines.Count; i++)
			{
                // Lines with one field or none are skipped. Every other line is read as six fields
                // in order: type, number, attack time, drop interval, drop speed, and Y to set
                // IsCanThrow.
                if (lines[i].Length > 1)
                {
			        Wave w=new Wave();
			        w.ObjectType=lines[i][0];
			        w.ObjectNo=Convert.ToInt32(lines[i][1]);
			        // Both '.' and ',' are replaced with the current culture's decimal separator,
			        // so 1.5 and 1,5 both parse as one and a half in any culture.
			        w.AttackTime=(float)Convert.ToDouble(lines[i][2].Replace(".",ci.NumberFormat.NumberDecimalSeparator).Replace(",",ci.NumberFormat.NumberDecimalSeparator));
			        w.DropPerSecond=(float)Convert.ToDouble(lines[i][3].Replace(".",ci.NumberFormat.NumberDecimalSeparator).Replace(",",ci.NumberFormat.NumberDecimalSeparator));
			        w.DropSpeed=(float)Convert.ToDouble(lines[i][4].Replace(".",ci.NumberFormat.NumberDecimalSeparator).Replace(",",ci.NumberFormat.NumberDecimalSeparator));
                    w.IsCanThrow = (lines[i][5]=="Y");
                    Waves.Add(w);
                }
			}
            ActiveWaveIndex = 0;
            // At least one wave must have been read, or indexing the first wave fails.
            waitWaveTime = Waves[ActiveWaveIndex].AttackTime;
            waitDropTime = Waves[ActiveWaveIndex].DropPerSecond;
        }


        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            waitWaveTime = Math.Max(0f, waitWaveTime - elapsed);
            if (waitWaveTime <= 0)
            {
                // Example: with AttackTime 10 and DropPerSecond 2, about five objects drop before
                // the index moves on. After the last wave, IsComplete is set, and every later call
                // returns here without spawning.
                if (ActiveWaveIndex + 1 <= Waves.Count - 1)
                {
                    ActiveWaveIndex++;
                }
                else
                {
                    IsComplete = true;
                    return;
                }
                waitWaveTime = Waves[ActiveWaveIndex].AttackTime;
                waitDropTime = Waves[ActiveWaveIndex].DropPerSecond;

            }

            // The drop timer is decremented on the same frame a new wave starts, so the first drop
            // of a wave counts that frame's elapsed time.
            waitDropTime = Math.Max(0f, waitDropTime - elapsed);
            if (waitDropTime <= 0)
            {
                if (Waves[ActiveWaveIndex].ObjectType == "S")
                {
                    theScene.AddGameObject(theScene.FinsAvailableSoldierObject(Waves[ActiveWaveIndex].ObjectNo, Waves[ActiveWaveIndex].DropSpeed, Waves[ActiveWaveIndex].IsCanThrow, false, Vector2.Zero, 0));
                }
                else if (Waves[ActiveWaveIndex].ObjectType == "GH")
                {
                    theScene.AddGameObject(new ItemGift(theGame, theScene.world, theScene, GiftType.gtHeal, Waves[ActiveWaveIndex].ObjectNo, Waves[ActiveWaveIndex].DropSpeed));
                }
                else if (Waves[ActiveWaveIndex].ObjectType == "GC")
                {
                    theScene.AddGameObject(new ItemGift(theGame, theScene.world, theScene, GiftType.gtCoin, Waves[ActiveWaveIndex].ObjectNo, Waves[ActiveWaveIndex].DropSpeed));
                }
                else if (Waves[ActiveWaveIndex].ObjectType == "GI")
                {
                    theScene.AddGameObject(new ItemGift(theGame, theScene.world, theScene, GiftType.gtItem, Waves[ActiveWaveIndex].ObjectNo, Waves[ActiveWaveIndex].DropSpeed));
                }
                else if (Waves[ActiveWaveIndex].ObjectType == "P")
                {
                    theScene.AddGameObject(theScene.FindAvailablePlane(Waves[ActiveWaveIndex].ObjectNo));
                }
                else if (Waves[ActiveWaveIndex].ObjectType == "R")
                {
                    theScene.AddGameObject(theScene.FindAvailableMissile());
                }
                else if (Waves[ActiveWaveIndex].ObjectType == "HL")
                {
                    theScene.AddGameObject(theScene.FindAvailableHeli());
                }   
                
                waitDropTime = Waves[ActiveWaveIndex].DropPerSecond;
            }
        }
    }
}
