/*
 * Defines plain holder classes that each pair a string ID, inherited from ContentClass, with one
 * loaded asset: a texture, sound effect, animation, font, or a set of Farseer vertex lists with an
 * origin.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Engine.Sprite;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Engine
{
    public class ContentClass
    {
        public string ID { get; set; }
    }    
    public class TextureContentClass : ContentClass
    {
        public Texture2D Texture { get; set; }

        
    }

    public class SoundEffectContentClass : ContentClass
    {
        
        private SoundEffect _soundeffect;
        public SoundEffect SoundEffect;
    }

    public class AnimationContentClass : ContentClass
    {
        public Animation Animation { get; set; }
    }

    public class SpriteFontContentClass : ContentClass
    {
        public SpriteFont Font { get; set; }
    }

    public class VerticiesContentClass : ContentClass
    {
        /// <summary>
        /// Each Vertices entry is a separate Farseer point list, so one asset can carry several
        /// polygons.
        /// </summary>
        public List<Vertices> Vertics { get; set; }

        public Vector2 Origin { get; set; }
    }



}
